using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DigitalPollingStation_SharedComponentLibrary.Components
{
    /// <summary>
    /// What a visitor who has not signed in sees at the root of the site. The sign-in form is not a
    /// Blazor page, so its link is loaded in full rather than by enhanced navigation.
    /// </summary>
    public class UnAuthLandingPage : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row justify-content-center");
            builder.AddMarkupContent(2, "<div class=\"col-md-6 text-center py-5\">"
                + "<h1>Digital Polling Station</h1>\r\n        "
                + "<p class=\"lead\">Welcome to the returning officer's portal. Sign in to manage elections, users and polling stations.</p>\r\n        "
                + "<a class=\"btn btn-primary\" href=\"signin\" data-enhance-nav=\"false\">Sign in</a></div>");
            builder.CloseElement();
        }
    }
}
