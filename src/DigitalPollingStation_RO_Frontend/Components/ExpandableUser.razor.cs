/*
 * Renders one PollingStationUser as a table row of seven cells. While a private expanded flag is
 * set, it adds a second row whose single cell spans all seven columns and holds a nested table of
 * the user's assignments. The toggle button flips the flag. Each instance keeps its own flag, so
 * every user row opens and closes independently. Nothing is reported back to the parent, and the
 * envelope button is a plain mailto link.
 */
using DigitalPollingStation_RO.Model.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DigitalPollingStation_RO_Frontend.Components
{
    /// <summary>
    /// One user's row in the user management table. The expand button shows or hides a second row
    /// beneath it that lists the user's assignments.
    /// </summary>
    public class ExpandableUser : ComponentBase
    {
        /// <summary>
        /// Required: every render reads it without a null check.
        /// </summary>
        [Parameter]
        public PollingStationUser User { get; set; } = null!;

        /// <summary>
        /// Starts false, so the assignments row is hidden until the first click.
        /// </summary>
        private bool _expanded;

        private void ToggleExpanded()
        {
            _expanded = !_expanded;
        }

        /// <summary>
        /// The cells follow the header that UserManagement writes: expand button, First Name,
        /// Surname, Email, Last Login, Status and the message button.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "tr");
            builder.OpenElement(1, "td");
            builder.AddAttribute(2, "class", "expandbuttoncol");
            builder.OpenElement(3, "button");
            builder.AddAttribute(4, "type", "button");
            builder.AddAttribute(5, "class", "btn btn-sm btn-outline-secondary");
            // The title, aria-expanded and the chevron class are all derived from the same flag,
            // so they change together on each click.
            builder.AddAttribute(6, "title", _expanded ? "Hide assignments" : "Show assignments");
            builder.AddAttribute(7, "aria-expanded", _expanded ? "true" : "false");
            builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleExpanded));
            builder.OpenElement(9, "i");
            builder.AddAttribute(10, "class", _expanded ? "fa-solid fa-chevron-down" : "fa-solid fa-chevron-right");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(11, "td");
            builder.AddContent(12, User.Forename);
            builder.CloseElement();
            builder.OpenElement(13, "td");
            builder.AddContent(14, User.Surname);
            builder.CloseElement();
            builder.OpenElement(15, "td");
            builder.AddContent(16, User.Email);
            builder.CloseElement();
            builder.OpenElement(17, "td");
            // ToShortDateString formats the date in the current culture. The 1 January 1900 that
            // AddNewUser sets is shown like any other date.
            builder.AddContent(18, User.LastLogin.ToShortDateString());
            builder.CloseElement();
            builder.OpenElement(19, "td");
            builder.AddAttribute(20, "class", "statuscol");
            builder.AddContent(21, User.LockedOut ? "Locked" : "Active");
            builder.CloseElement();

            builder.OpenElement(22, "td");
            builder.AddAttribute(23, "class", "messagebuttoncol");
            builder.OpenElement(24, "a");
            builder.AddAttribute(25, "class", "btn btn-sm btn-outline-primary");
            // An empty Email gives an href of just mailto:.
            builder.AddAttribute(26, "href", $"mailto:{User.Email}");
            builder.AddAttribute(27, "title", "Send a message");
            builder.AddMarkupContent(28, "<i class=\"fa-solid fa-envelope\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            if (_expanded)
            {
                builder.OpenElement(29, "tr");
                builder.OpenElement(30, "td");
                // A colspan of 7 matches the seven cells of the row above, so the nested table
                // spans the full width.
                builder.AddAttribute(31, "colspan", "7");
                builder.OpenElement(32, "table");
                builder.AddAttribute(33, "class", "table table-sm mb-0 assignments");
                builder.AddMarkupContent(34, "<thead><tr><th>Role</th><th>Election</th><th>Polling Station</th></tr></thead>");
                builder.OpenElement(35, "tbody");
                // An empty UserAssignments list still renders the header row, with an empty body
                // beneath it.
                foreach (var assignment in User.UserAssignments)
                {
                    builder.OpenElement(36, "tr");
                    // SetKey makes Blazor match rows by AssignmentId rather than by position when
                    // the list changes. Keys must be unique among sibling rows, so two assignments
                    // with the same AssignmentId make the render fail.
                    builder.SetKey(assignment.AssignmentId);
                    builder.OpenElement(37, "td");
                    builder.AddContent(38, assignment.Role);
                    builder.CloseElement();
                    builder.OpenElement(39, "td");
                    builder.AddContent(40, assignment.Election);
                    builder.CloseElement();
                    builder.OpenElement(41, "td");
                    builder.AddContent(42, assignment.PollingStation);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
    }
}
