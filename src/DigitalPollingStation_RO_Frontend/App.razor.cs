/*
 * Builds the whole HTML page in code: an html element whose head holds the meta tags, base href
 * and stylesheet links, and whose body holds the router and the Blazor script. HeadOutlet and
 * Routes are each given the interactive server render mode. App itself gets none, so the outer
 * markup is rendered once and only those two parts are updated over the circuit.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DigitalPollingStation_RO_Frontend
{
    /// <summary>
    /// The root document. HeadOutlet and Routes run interactively on the server, so page titles and
    /// clicks work after the prerendered page has loaded.
    /// </summary>
    public class App : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Each sequence number marks one call site for Blazor's diffing, so the numbers must
            // stay unique within this method and rise in source order.
            builder.AddMarkupContent(0, "<!DOCTYPE html>\r\n");
            builder.OpenElement(1, "html");
            builder.AddAttribute(2, "lang", "en");

            builder.OpenElement(3, "head");
            // The base href of / makes the relative lib/ and _framework/ paths resolve from the
            // site root on every route.
            builder.AddMarkupContent(4, "<meta charset=\"utf-8\">\r\n    "
                + "<meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\">\r\n    "
                + "<base href=\"/\">\r\n    "
                + "<link rel=\"stylesheet\" href=\"lib/bootstrap/css/bootstrap.min.css\">\r\n    "
                + "<link rel=\"stylesheet\" href=\"lib/fontawesome/css/all.min.css\">\r\n    ");
            builder.OpenComponent<HeadOutlet>(5);
            builder.AddComponentRenderMode(RenderMode.InteractiveServer);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(6, "body");
            builder.AddAttribute(7, "class", "container-fluid py-3");
            builder.OpenComponent<Routes>(8);
            builder.AddComponentRenderMode(RenderMode.InteractiveServer);
            builder.CloseComponent();
            builder.AddMarkupContent(9, "\r\n    <script src=\"_framework/blazor.web.js\"></script>");
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
