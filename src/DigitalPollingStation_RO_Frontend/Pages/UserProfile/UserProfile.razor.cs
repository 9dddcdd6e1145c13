/*
 * Shows the signed-in user's name and e-mail in a modal while a private shown flag is set. Each
 * time parameters are set, the flag is copied from ShowModal, and the name and Email claim are
 * read from the cascaded AuthenticationState. Rendering then reads only these private fields.
 * Close clears the flag locally, so the modal stays hidden until OnParametersSetAsync runs again
 * with ShowModal true.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DigitalPollingStation_RO_Frontend.Pages.UserProfile
{
    /// <summary>
    /// The profile pop-up: the signed-in user's name and email in a Bootstrap modal.
    /// </summary>
    public class UserProfile : ComponentBase
    {
        /// <summary>
        /// Null when no cascading authentication state is supplied. The name and e-mail then stay
        /// null, and the modal shows empty cells.
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState>? AuthenticationState { get; set; }

        /// <summary>
        /// Taken over each time the parent hands on a new value. Close hides the modal without
        /// telling the parent, whose own flag stays as it was.
        /// </summary>
        [Parameter]
        public bool ShowModal { get; set; }

        /// <summary>
        /// A local copy of ShowModal, so Close can hide the modal without writing to a parameter.
        /// </summary>
        private bool _isShown;
        private string? _name;
        private string? _email;

        protected override async Task OnParametersSetAsync()
        {
            // The flag is copied before the await. A render that happens while the await is
            // pending therefore already knows whether to show the modal, though the name and
            // e-mail may still hold earlier values.
            _isShown = ShowModal;
            if (AuthenticationState != null)
            {
                // FindFirst returns null when there is no Email claim, which leaves _email null.
                var user = (await AuthenticationState).User;
                _name = user.Identity?.Name;
                _email = user.FindFirst(ClaimTypes.Email)?.Value;
            }
        }

        private void Close()
        {
            _isShown = false;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // While hidden, nothing at all is rendered, including the backdrop.
            if (!_isShown)
            {
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "modal fade show d-block");
            builder.AddAttribute(2, "tabindex", "-1");
            builder.AddAttribute(3, "role", "dialog");
            builder.AddAttribute(4, "aria-modal", "true");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "modal-dialog modal-dialog-centered");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "modal-content");
            builder.AddMarkupContent(9, "<div class=\"modal-header\"><h5 class=\"modal-title\">Your profile</h5></div>\r\n            ");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "modal-body");
            builder.OpenElement(12, "dl");
            builder.AddAttribute(13, "class", "row mb-0");
            builder.AddMarkupContent(14, "<dt class=\"col-sm-3\">Name</dt>");
            builder.OpenElement(15, "dd");
            builder.AddAttribute(16, "class", "col-sm-9 profile-name");
            // A null name renders as an empty cell.
            builder.AddContent(17, _name);
            builder.CloseElement();
            builder.AddMarkupContent(18, "<dt class=\"col-sm-3\">Email</dt>");
            builder.OpenElement(19, "dd");
            builder.AddAttribute(20, "class", "col-sm-9 profile-email");
            builder.AddContent(21, _email);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "modal-footer");
            builder.OpenElement(24, "button");
            builder.AddAttribute(25, "type", "button");
            builder.AddAttribute(26, "class", "btn btn-secondary");
            builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            builder.AddContent(28, "Close");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(29, "<div class=\"modal-backdrop fade show\"></div>");
        }
    }
}
