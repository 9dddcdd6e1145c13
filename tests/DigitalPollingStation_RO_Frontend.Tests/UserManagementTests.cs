/*
 * Renders the UserManagement page with bUnit and checks its paging, search, expandable assignment
 * rows and add-user form against the sample data the page builds itself. Rows and PageButtons
 * query the markup again on every call, so each assertion sees the page as it stands after the
 * last click or input. Each test renders a fresh page, so a user added or a search typed in one
 * test does not carry into another.
 */
using Bunit;
using DigitalPollingStation_RO_Frontend.Pages;

namespace DigitalPollingStation_RO_Frontend.Tests
{
    /// <summary>
    /// UserManagement with its 180 sample users, as the program renders it.
    /// </summary>
    public class UserManagementTests : BunitContext
    {
        /// <summary>
        /// The child combinators select only the direct body rows of the main hover table, so rows
        /// of a nested assignments table are not counted.
        /// </summary>
        private static IReadOnlyList<AngleSharp.Dom.IElement> Rows(IRenderedComponent<UserManagement> cut) =>
            cut.FindAll("table.table-hover > tbody > tr");

        private static IReadOnlyList<AngleSharp.Dom.IElement> PageButtons(IRenderedComponent<UserManagement> cut) =>
            cut.FindAll(".page-counters button");

        [Fact]
        public void PagesHoldEightRowsAndTheLastPageTheRest()
        {
            var cut = Render<UserManagement>();

            Assert.Equal(8, Rows(cut).Count);
            // 180 users at 8 per page give 22 full pages and one more, so there are 23 buttons.
            Assert.Equal(23, PageButtons(cut).Count);
            var cells = Rows(cut)[2].Children.Select(cell => cell.TextContent).ToList();
            Assert.Equal(new[] { "Chris", "Baker", "Sam.Taylor@mail.example", "Locked" }, new[] { cells[1], cells[2], cells[3], cells[5] });
            Assert.Equal("Active", Rows(cut)[0].Children[5].TextContent);
            Assert.Equal("mailto:Sam.Taylor@mail.example", Rows(cut)[0].QuerySelector("a")!.GetAttribute("href"));

            // Index 22 is the last page and holds 180 − 22 × 8 = 4 rows.
            PageButtons(cut)[22].Click();

            Assert.Equal(4, Rows(cut).Count);
            Assert.Equal("page", PageButtons(cut)[22].GetAttribute("aria-current"));
        }

        [Fact]
        public void SearchNarrowsRowsAndPages()
        {
            var cut = Render<UserManagement>();
            // Starting on page 6 checks that a search leaving only two pages of results still
            // shows a full page rather than an empty one.
            PageButtons(cut)[5].Click();

            cut.Find("#usm-search").Input("robin3");
            Assert.Equal(8, Rows(cut).Count);
            // Two buttons, with 8 rows on the first page and one on the second, means nine matches
            // in all.
            Assert.Equal(2, PageButtons(cut).Count);
            PageButtons(cut)[1].Click();
            Assert.Single(Rows(cut));

            cut.Find("#usm-search").Input("no such user");
            Assert.Empty(Rows(cut));
            // With no matches there are no rows and no page buttons, rather than one empty page.
            Assert.Empty(PageButtons(cut));

            cut.Find("#usm-search").Input("");
            Assert.Equal(23, PageButtons(cut).Count);
        }

        [Fact]
        public void ExpandButtonShowsAndHidesAssignments()
        {
            var cut = Render<UserManagement>();

            // The first button in a row toggles its assignments table, and the second click below
            // removes the table from the markup entirely.
            Rows(cut)[0].QuerySelector("button")!.Click();
            var assignments = cut.FindAll("table.assignments tbody tr");
            Assert.Equal(4, assignments.Count);
            // TextContent joins the cells with no separator, so the expected text is that row's
            // cells run together.
            Assert.Equal("PODistrict & Parish Elections 4 May 2026AB-1, AB-2", assignments[3].TextContent);

            Rows(cut)[0].QuerySelector("button")!.Click();
            Assert.Empty(cut.FindAll("table.assignments"));
        }

        [Fact]
        public void AddFormRejectsAnEmptyFormAndAddsAValidUser()
        {
            var cut = Render<UserManagement>();
            // The btn-primary button opens the modal that holds the add-user form.
            cut.Find("button.btn-primary").Click();

            cut.Find("form").Submit();
            Assert.Equal(3, cut.FindAll(".validation-message").Count);
            cut.Find("#new-user-firstname").Change("Margaret");
            cut.Find("#new-user-surname").Change("Hamilton");
            cut.Find("#new-user-email").Change("not an email");
            cut.Find("form").Submit();
            Assert.Contains("not a valid e-mail", Assert.Single(cut.FindAll(".validation-message")).TextContent);
            // The invalid form stays open, and the last page still has 4 rows, so nothing was
            // added.
            PageButtons(cut)[22].Click();
            Assert.Equal(4, Rows(cut).Count);

            cut.Find("#new-user-email").Change("margaret.hamilton@council.example");
            cut.Find("form").Submit();
            Assert.Empty(cut.FindAll(".modal"));
            // A valid submit closes the modal and appends the new user at the end, so the last
            // page grows from 4 rows to 5.
            Assert.Equal(5, Rows(cut).Count);

            cut.Find("#usm-search").Input("hamilton");
            var added = Assert.Single(Rows(cut));
            Assert.Equal("Margaret", added.Children[1].TextContent);
            Assert.Equal("Active", added.Children[5].TextContent);
        }
    }
}
