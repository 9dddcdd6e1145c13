/*
 * Draws a rounded, centred box with a small title line above a large bold value. Both are coloured
 * through an inline style built from TileColor and CountColor. Value is a string, so the caller
 * formats any number before passing it in.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DigitalPollingStation_SharedComponentLibrary.Components.Tiles
{
    /// <summary>
    /// One count on the dashboard: its title and value in a box of TileColor, the text in
    /// CountColor.
    /// </summary>
    public class DashboardCount : ComponentBase
    {
        [Parameter]
        public string? Title { get; set; }
        [Parameter]
        public string? TileColor { get; set; }
        [Parameter]
        public string? CountColor { get; set; }
        [Parameter]
        public string? Value { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "rounded text-center p-2 mb-2");
            // Both colours go into the style attribute unchanged. A null colour leaves a
            // declaration such as "color: " with no value, which the browser ignores.
            builder.AddAttribute(2, "style", $"background-color: {TileColor}; color: {CountColor}");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "small");
            builder.AddContent(5, Title);
            builder.CloseElement();
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "fs-3 fw-bold");
            builder.AddContent(8, Value);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
