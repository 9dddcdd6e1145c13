/*
 * Renders one dashboard tile as a card with an icon, a heading and a subheading on a background of
 * Color. It first decides whether the tile is a link and picks the element name from that. The
 * same class, style and aria attributes are written on either element; only href depends on the
 * choice. IsDisabled dims the tile, marks it aria-disabled and prevents it from becoming a link.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DigitalPollingStation_SharedComponentLibrary.Components.Tiles
{
    /// <summary>
    /// A dashboard tile: a link to Destination, or a dimmed tile that leads nowhere when IsDisabled
    /// is set.
    /// </summary>
    public class Menu : ComponentBase
    {
        [Parameter]
        public string? HeadingText { get; set; }
        [Parameter]
        public string? Color { get; set; }
        [Parameter]
        public string? Icon { get; set; }
        [Parameter]
        public string? SubHeading { get; set; }
        [Parameter]
        public bool IsDisabled { get; set; }
        [Parameter]
        public string? Destination { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Only an enabled tile with a Destination becomes a link.
            bool isLink = !IsDisabled && Destination != null;
            // Frames with different element names do not match in Blazor's diff. When isLink
            // changes, the whole tile is therefore replaced rather than patched.
            builder.OpenElement(0, isLink ? "a" : "div");
            if (isLink)
            {
                // A tile that is enabled but has no Destination becomes a div at full opacity.
                builder.AddAttribute(1, "href", Destination);
            }
            builder.AddAttribute(2, "class", "card h-100 text-white text-decoration-none" + (IsDisabled ? " opacity-50" : ""));
            builder.AddAttribute(3, "style", $"background-color: {Color}");
            // A null value makes Blazor omit the attribute, so enabled tiles carry no
            // aria-disabled at all.
            builder.AddAttribute(4, "aria-disabled", IsDisabled ? "true" : null);

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card-body text-center");
            builder.OpenElement(7, "i");
            // Icon supplies its own style and name classes, and fa-2x and mb-2 are appended after
            // them.
            builder.AddAttribute(8, "class", $"{Icon} fa-2x mb-2");
            builder.CloseElement();
            builder.OpenElement(9, "h5");
            builder.AddAttribute(10, "class", "card-title");
            builder.AddContent(11, HeadingText);
            builder.CloseElement();
            builder.OpenElement(12, "p");
            builder.AddAttribute(13, "class", "card-text small");
            builder.AddContent(14, SubHeading);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
