/*
 * Renders the signed-in home dashboard as a hand-written Blazor render tree: a page title, a user
 * profile modal, two rows of menu tiles and a row of two card groups holding count tiles. The one
 * piece of mutable state is showModal. It flips when the Profile tile raises its callback. Because
 * that callback is bound to this component, the dashboard re-renders and passes the new value down
 * to UserProfile. Every heading, subheading and count is a literal string, so only that flag can
 * change between renders.
 */
using DigitalPollingStation_SharedComponentLibrary.Components;
using DigitalPollingStation_SharedComponentLibrary.Components.Tiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DigitalPollingStation_RO_Frontend.State;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Localization;

namespace DigitalPollingStation_RO_Frontend.Pages
{
    [Authorize]
    [AllowAnonymous]
    public class AuthViewIndex : ComponentBase
    {
        [Inject]
        private AppState AppState { get; set; } = null!;
        [Inject]
        private IStringLocalizer<App> Localize { get; set; }

        /// <summary>
        /// Feeds the UserProfile component's ShowModal parameter; it starts false, so the modal is
        /// hidden on first render.
        /// </summary>
        private bool showModal { get; set; } = false;

        protected override void OnInitialized()
        {
        }

        /// <summary>
        /// Handler for the Profile tile's OpenUserProfilePopup callback. It toggles rather than
        /// sets, so one call opens the modal and the next closes it: false becomes true, then true
        /// becomes false. No explicit StateHasChanged is needed, because the callback wrapping this
        /// method is created with this component as receiver, and Blazor re-renders the receiver
        /// after the handler runs.
        /// </summary>
        public void OpenProfileModal()
        {
            showModal = !showModal;
        }

        /// <summary>
        /// Writes markup straight into the RenderTreeBuilder. Each integer is a sequence number
        /// that Blazor's diff uses to match frames between renders, so each call site must keep a
        /// fixed number. Changing them carelessly can make the diff rebuild or mismatch elements.
        /// Every OpenElement or OpenComponent must be paired with its matching Close call in
        /// nesting order, or the tree is malformed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // PageTitle takes its text as ChildContent, so the text is wrapped in a
            // RenderFragment. The lambda runs later, when PageTitle renders that content, not
            // during this pass.
            RenderFragment pageTitle = titleBuilder => titleBuilder.AddContent(2, "DPSA");
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", pageTitle);
            builder.CloseComponent();
            // Whitespace-only markup; it adds a text node between siblings and nothing visible,
            // yet it still takes its own sequence number.
            builder.AddMarkupContent(3, "\r\n");

            // Outer container holding all three rows; it is closed by the last CloseElement in the
            // method.
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "code-box");

            builder.OpenComponent<UserProfile.UserProfile>(6);
            // The current showModal value is passed on every render, so toggling the field and
            // re-rendering is how the modal is shown or hidden.
            builder.AddAttribute(7, "ShowModal", showModal);
            builder.CloseComponent();
            builder.AddMarkupContent(8, "\r\n    ");

            // First row: profile, settings, uploads, elections
            builder.OpenElement(9, "div");
            // At the lg breakpoint the column classes in this row add up to 3+2+2+2 = 9 of
            // Bootstrap's 12 columns. justify-content-center centres those 9 and splits the spare
            // 3 on both sides. At sm and md each tile takes 6 of 12 columns, so two tiles sit on
            // each line.
            builder.AddAttribute(10, "class", "row justify-content-center");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "col-xs-12 col-sm-6 col-md-6 col-lg-3 mb-3");
            builder.OpenComponent<Profile>(13);
            // Create<bool> is given a parameterless method here, so the bool the Profile tile
            // sends is discarded and only the toggle happens. Passing this as the receiver makes
            // Blazor re-render AuthViewIndex after the call.
            builder.AddAttribute(14, "OpenUserProfilePopup", EventCallback.Factory.Create<bool>(this, OpenProfileModal));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(15, "\r\n        ");

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "col-xs-12 col-sm-6 col-md-6 col-lg-2 mb-3");
            builder.OpenComponent<Menu>(18);
            builder.AddAttribute(19, "HeadingText", "General Settings");
            builder.AddAttribute(20, "Color", Colors.Grey);
            builder.AddAttribute(21, "Icon", Icons.GeneralSettings);
            builder.AddAttribute(22, "SubHeading", "Local authority general settings");
            // IsDisabled is set on every Menu tile except User Management, which gets a
            // Destination instead.
            builder.AddAttribute(23, "IsDisabled", true);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(24, "\r\n        ");

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "col-xs-12 col-sm-6 col-md-6 col-lg-2 mb-3");
            builder.OpenComponent<Menu>(27);
            builder.AddAttribute(28, "HeadingText", "Data Uploads");
            builder.AddAttribute(29, "Color", Colors.Teal);
            builder.AddAttribute(30, "Icon", Icons.DataUploads);
            builder.AddAttribute(31, "SubHeading", "Upload date for an election");
            builder.AddAttribute(32, "IsDisabled", true);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(33, "\r\n        ");

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "col-xs-12 col-sm-6 col-md-6 col-lg-2 mb-3");
            builder.OpenComponent<Menu>(36);
            builder.AddAttribute(37, "HeadingText", "Elections");
            builder.AddAttribute(38, "Color", Colors.Maroon);
            builder.AddAttribute(39, "Icon", Icons.Elections);
            builder.AddAttribute(40, "SubHeading", "View current & historic elections");
            builder.AddAttribute(41, "IsDisabled", true);
            builder.CloseComponent();
            builder.CloseElement();

            // Ends the first row; each column div above was already closed right after its tile.
            builder.CloseElement();
            builder.AddMarkupContent(42, "\r\n    ");

            // Second row: support, user management, reporting, archiving
            builder.OpenElement(43, "div");
            // Same 3+2+2+2 = 9 column split as the first row, centred the same way.
            builder.AddAttribute(44, "class", "row justify-content-center");

            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "col-xs-12 col-sm-6 col-md-6 col-lg-3 mb-3");
            builder.OpenComponent<Menu>(47);
            builder.AddAttribute(48, "HeadingText", "Support");
            builder.AddAttribute(49, "Color", Colors.Grey);
            builder.AddAttribute(50, "Icon", "fa-solid fa-circle-question");
            builder.AddAttribute(51, "SubHeading", "Send an email to Acme support");
            builder.AddAttribute(52, "IsDisabled", true);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(53, "\r\n\r\n        ");

            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "col-xs-12 col-sm-6 col-md-6 col-lg-2 mb-3");
            builder.OpenComponent<Menu>(56);
            builder.AddAttribute(57, "HeadingText", "User Management");
            builder.AddAttribute(58, "Color", Colors.Purple);
            builder.AddAttribute(59, "Icon", Icons.VoterIdentification);
            builder.AddAttribute(60, "SubHeading", "Manage users of the applications");
            // The only Menu tile given a route and not marked disabled.
            builder.AddAttribute(61, "Destination", "/UserManagement");
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(62, "\r\n        ");

            builder.OpenElement(63, "div");
            builder.AddAttribute(64, "class", "col-xs-12 col-sm-6 col-md-6 col-lg-2 mb-3");
            builder.OpenComponent<Menu>(65);
            builder.AddAttribute(66, "HeadingText", "Reporting & Exports");
            builder.AddAttribute(67, "Color", Colors.Orange);
            builder.AddAttribute(68, "Icon", Icons.ReportsExports);
            builder.AddAttribute(69, "SubHeading", "Report on elections & export official docs");
            builder.AddAttribute(70, "IsDisabled", true);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(71, "\r\n        ");

            builder.OpenElement(72, "div");
            builder.AddAttribute(73, "class", "col-xs-12 col-sm-6 col-md-6 col-lg-2 mb-3");
            builder.OpenComponent<Menu>(74);
            builder.AddAttribute(75, "HeadingText", "Archiving");
            builder.AddAttribute(76, "Color", Colors.Grey);
            builder.AddAttribute(77, "Icon", Icons.Archiving);
            builder.AddAttribute(78, "SubHeading", "Archive elections");
            builder.AddAttribute(79, "IsDisabled", true);
            builder.CloseComponent();
            builder.CloseElement();

            // Ends the second row.
            builder.CloseElement();
            builder.AddMarkupContent(80, "\r\n    ");

            // Third row: dashboard counts
            builder.OpenElement(81, "div");
            // The two card-group columns here use 5+4 = 9 columns at lg, again centred.
            builder.AddAttribute(82, "class", "row justify-content-center");

            // Content for the first card group. The lambda does not run now; CardGroup invokes it
            // when it renders its ChildContent. Its frames, numbered 88 to 112, are therefore
            // written in that later pass, even though they appear before 83 to 87 in the source.
            RenderFragment electoralIdCounts = groupBuilder =>
            {
                groupBuilder.OpenElement(88, "div");
                groupBuilder.AddAttribute(89, "class", "row justify-content-center");

                groupBuilder.OpenElement(90, "div");
                // Three col-md-4 columns fill the 12-column row exactly at md and up.
                groupBuilder.AddAttribute(91, "class", "col-md-4");
                groupBuilder.OpenComponent<DashboardCount>(92);
                groupBuilder.AddAttribute(93, "Title", "VAC");
                groupBuilder.AddAttribute(94, "TileColor", Colors.Teal);
                groupBuilder.AddAttribute(95, "CountColor", "#FFFFFF");
                groupBuilder.AddAttribute(96, "Value", "240");
                groupBuilder.CloseComponent();
                groupBuilder.CloseElement();
                groupBuilder.AddMarkupContent(97, "                    \r\n                    ");

                groupBuilder.OpenElement(98, "div");
                groupBuilder.AddAttribute(99, "class", "col-md-4");
                groupBuilder.OpenComponent<DashboardCount>(100);
                groupBuilder.AddAttribute(101, "Title", "AED");
                groupBuilder.AddAttribute(102, "TileColor", Colors.Teal);
                groupBuilder.AddAttribute(103, "CountColor", "#FFFFFF");
                groupBuilder.AddAttribute(104, "Value", "101");
                groupBuilder.CloseComponent();
                groupBuilder.CloseElement();
                groupBuilder.AddMarkupContent(105, "                    \r\n                    ");

                groupBuilder.OpenElement(106, "div");
                groupBuilder.AddAttribute(107, "class", "col-md-4");
                groupBuilder.OpenComponent<DashboardCount>(108);
                groupBuilder.AddAttribute(109, "Title", "Privacy");
                groupBuilder.AddAttribute(110, "TileColor", Colors.Teal);
                groupBuilder.AddAttribute(111, "CountColor", "#FFFFFF");
                groupBuilder.AddAttribute(112, "Value", "387");
                groupBuilder.CloseComponent();
                groupBuilder.CloseElement();

                // Closes the inner row opened at the top of this fragment. The fragment must leave
                // its own elements balanced because it is rendered inside CardGroup.
                groupBuilder.CloseElement();
            };

            builder.OpenElement(83, "div");
            builder.AddAttribute(84, "class", "col-xs-12 col-sm-6 col-md-6 col-lg-5 mb-3");
            builder.OpenComponent<CardGroup>(85);
            builder.AddAttribute(86, "HeadingText", "Electoral ID & Privacy");
            builder.AddAttribute(87, "ChildContent", electoralIdCounts);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(113, "\r\n        ");

            // Content for the second card group, deferred like the first. Its numbers 119 to 135
            // do not overlap any other number used in this method.
            RenderFragment turnedAwayCounts = groupBuilder =>
            {
                groupBuilder.OpenElement(119, "div");
                groupBuilder.AddAttribute(120, "class", "row justify-content-center");

                groupBuilder.OpenElement(121, "div");
                // Two col-md-5 columns use 10 of 12 columns, and justify-content-center splits the
                // remaining 2 evenly on both sides.
                groupBuilder.AddAttribute(122, "class", "col-md-5");
                groupBuilder.OpenComponent<DashboardCount>(123);
                groupBuilder.AddAttribute(124, "Title", "Total");
                groupBuilder.AddAttribute(125, "TileColor", Colors.Grey);
                groupBuilder.AddAttribute(126, "CountColor", "#FFFFFF");
                groupBuilder.AddAttribute(127, "Value", "1556");
                groupBuilder.CloseComponent();
                groupBuilder.CloseElement();
                groupBuilder.AddMarkupContent(128, "                    \r\n                    ");

                groupBuilder.OpenElement(129, "div");
                groupBuilder.AddAttribute(130, "class", "col-md-5");
                groupBuilder.OpenComponent<DashboardCount>(131);
                groupBuilder.AddAttribute(132, "Title", "Returned");
                groupBuilder.AddAttribute(133, "TileColor", Colors.Orange);
                groupBuilder.AddAttribute(134, "CountColor", "#FFFFFF");
                groupBuilder.AddAttribute(135, "Value", "1200");
                groupBuilder.CloseComponent();
                groupBuilder.CloseElement();

                groupBuilder.CloseElement();
            };

            builder.OpenElement(114, "div");
            builder.AddAttribute(115, "class", "col-xs-12 col-sm-6 col-md-6 col-lg-4 mb-3");
            builder.OpenComponent<CardGroup>(116);
            builder.AddAttribute(117, "HeadingText", "Turned Away Voters");
            builder.AddAttribute(118, "ChildContent", turnedAwayCounts);
            builder.CloseComponent();
            builder.CloseElement();

            // Closes the third row.
            builder.CloseElement();

            // Closes the code-box container. After this, every Open call in the method has its
            // matching Close.
            builder.CloseElement();
        }
    }
}
