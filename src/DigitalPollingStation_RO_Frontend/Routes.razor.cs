using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace DigitalPollingStation_RO_Frontend
{
    /// <summary>
    /// Routes to the pages of this assembly through AuthorizeRouteView, so that [Authorize] on a
    /// page and AuthorizeView inside it see the signed-in user.
    /// </summary>
    public class Routes : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            RenderFragment<Microsoft.AspNetCore.Components.RouteData> found = routeData => routeBuilder =>
            {
                routeBuilder.OpenComponent<AuthorizeRouteView>(2);
                routeBuilder.AddAttribute(3, "RouteData", routeData);
                routeBuilder.CloseComponent();
            };

            builder.OpenComponent<Router>(0);
            builder.AddAttribute(1, "AppAssembly", typeof(Program).Assembly);
            builder.AddAttribute(4, "Found", found);
            builder.CloseComponent();
        }
    }
}
