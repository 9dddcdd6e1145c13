/*
 * Renders the Index page with bUnit under a test authorization context and checks what a visitor
 * and a signed-in user each see. The constructor registers localization, a scoped AppState and the
 * authorization context, so all three are in place before any Render call. Each test sets the
 * identity and claims before rendering, and then finds elements by CSS selector and clicks them.
 */
using System.Security.Claims;
using Bunit;
using DigitalPollingStation_RO_Frontend.State;
using Microsoft.Extensions.DependencyInjection;

namespace DigitalPollingStation_RO_Frontend.Tests
{
    /// <summary>
    /// Index as the program renders it: the landing page for a visitor, the dashboard once signed
    /// in.
    /// </summary>
    public class DashboardTests : BunitContext
    {
        private readonly Bunit.TestDoubles.BunitAuthorizationContext _authorization;

        public DashboardTests()
        {
            Services.AddLocalization();
            Services.AddScoped<AppState>();
            // Keeping the returned context lets a test switch to a signed-in user; a test that
            // never calls SetAuthorized renders the page as a visitor.
            _authorization = AddAuthorization();
        }

        [Fact]
        public void VisitorGetsLandingPageWithSignInLink()
        {
            var cut = Render<Pages.Index>();

            Assert.Equal("signin", cut.Find("a").GetAttribute("href"));
            Assert.Empty(cut.FindAll(".card"));
        }

        [Fact]
        public void SignedInUserGetsTilesOfWhichOnlyUserManagementLeadsAnywhere()
        {
            _authorization.SetAuthorized("Ada Lovelace");

            var cut = Render<Pages.Index>();

            // Only the user-management tile is an anchor with class card; the other tiles are
            // plain elements, as the Archiving check below shows.
            var links = cut.FindAll("a.card");
            Assert.Equal("/UserManagement", Assert.Single(links).GetAttribute("href"));
            Assert.Contains("User Management", links[0].TextContent);
            var archiving = cut.FindAll(".card").Single(card => card.TextContent.Contains("Archiving"));
            Assert.Equal("div", archiving.LocalName);
            Assert.Equal("true", archiving.GetAttribute("aria-disabled"));
            Assert.Contains("Ada Lovelace", cut.Find(".card[role=button]").TextContent);
            // The five .fs-3 figures are compared in render order, so reordering the tiles breaks
            // this check.
            Assert.Equal(new[] { "240", "101", "387", "1556", "1200" }, cut.FindAll(".fs-3").Select(value => value.TextContent));
        }

        [Fact]
        public void ProfileTileOpensModalThatCloseHidesAndTheToggleReopensOnSecondClick()
        {
            _authorization.SetAuthorized("Ada Lovelace");
            // The profile modal takes its address from this email claim and its name from the
            // authorized user name.
            _authorization.SetClaims(new Claim(ClaimTypes.Email, "ada@council.example"));
            var cut = Render<Pages.Index>();

            // The profile tile is the only card with role=button, so this selector finds it on its
            // own.
            cut.Find(".card[role=button]").Click();
            Assert.Equal("Ada Lovelace", cut.Find(".profile-name").TextContent);
            Assert.Equal("ada@council.example", cut.Find(".profile-email").TextContent);

            cut.Find(".modal-footer button").Click();
            Assert.Empty(cut.FindAll(".modal"));

            // The page's flag was still set, so the first click after Close only clears it.
            cut.Find(".card[role=button]").Click();
            Assert.Empty(cut.FindAll(".modal"));
            cut.Find(".card[role=button]").Click();
            Assert.Single(cut.FindAll(".modal"));
        }
    }
}
