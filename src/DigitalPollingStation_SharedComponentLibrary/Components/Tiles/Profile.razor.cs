/*
 * Shows a dark tile with the signed-in user's name, read from the cascaded AuthenticationState
 * each time parameters are set. A click anywhere on the tile raises OpenUserProfilePopup. The tile
 * keeps no open or closed state of its own.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DigitalPollingStation_SharedComponentLibrary.Components.Tiles
{
    /// <summary>
    /// The signed-in user's tile. A click asks the page to open the profile pop-up.
    /// </summary>
    public class Profile : ComponentBase
    {
        /// <summary>
        /// Null when no cascading authentication state is supplied. The name then stays null and
        /// the heading is empty.
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState>? AuthenticationState { get; set; }

        [Parameter]
        public EventCallback<bool> OpenUserProfilePopup { get; set; }

        private string? _userName;

        protected override async Task OnParametersSetAsync()
        {
            if (AuthenticationState != null)
            {
                // Identity?.Name is null when the user has no identity or no name claim, which
                // also leaves the heading empty.
                _userName = (await AuthenticationState).User.Identity?.Name;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card h-100 text-white bg-dark");
            builder.AddAttribute(2, "role", "button");
            // The callback always passes true. Closing the pop-up is left to whatever component
            // displays it.
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenUserProfilePopup.InvokeAsync(true)));

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card-body text-center");
            builder.AddMarkupContent(6, "<i class=\"fa-solid fa-user fa-2x mb-2\"></i>\r\n        ");
            builder.OpenElement(7, "h5");
            builder.AddAttribute(8, "class", "card-title");
            builder.AddContent(9, _userName);
            builder.CloseElement();
            builder.AddMarkupContent(10, "<p class=\"card-text small\">View your profile</p>");
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
