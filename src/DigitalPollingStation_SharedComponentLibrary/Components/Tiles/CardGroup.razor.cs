/*
 * Wraps ChildContent in a Bootstrap card whose header shows HeadingText in an h5. The h-100 class
 * makes the card fill the full height of its container.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DigitalPollingStation_SharedComponentLibrary.Components.Tiles
{
    /// <summary>
    /// A card with a heading over the content it is given.
    /// </summary>
    public class CardGroup : ComponentBase
    {
        [Parameter]
        public string? HeadingText { get; set; }
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card h-100");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header");
            builder.OpenElement(4, "h5");
            builder.AddAttribute(5, "class", "mb-0");
            builder.AddContent(6, HeadingText);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "card-body");
            // A null ChildContent leaves the card body empty, just as a null HeadingText leaves
            // the h5 empty.
            builder.AddContent(9, ChildContent);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
