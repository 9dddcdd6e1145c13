/*
 * Serves the site root and chooses a page by sign-in state. AuthorizeView renders AuthViewIndex
 * when the current AuthenticationState is authorized and UnAuthLandingPage otherwise.
 */
using DigitalPollingStation_SharedComponentLibrary.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace DigitalPollingStation_RO_Frontend.Pages
{
    [Authorize]
    [AllowAnonymous]
    [Route("/")]
    public class Index : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Both templates ignore the AuthenticationState passed in as context. They only pick a
            // component and give it no parameters.
            RenderFragment<AuthenticationState> authorized = context => contentBuilder =>
            {
                contentBuilder.OpenComponent<AuthViewIndex>(2);
                contentBuilder.CloseComponent();
            };

            RenderFragment<AuthenticationState> notAuthorized = context => contentBuilder =>
            {
                contentBuilder.OpenComponent<UnAuthLandingPage>(4);
                contentBuilder.CloseComponent();
            };

            // Numbers 2 and 4 are skipped here because the component frames inside the two
            // templates use them.
            builder.OpenComponent<AuthorizeView>(0);
            builder.AddAttribute(1, "Authorized", authorized);
            builder.AddAttribute(3, "NotAuthorized", notAuthorized);
            builder.CloseComponent();
        }
    }
}
