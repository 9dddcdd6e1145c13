using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DigitalPollingStation_RO_Frontend.Components
{
    /// <summary>
    /// A button for each page of RowCounter rows at RowsPerPage a page, the current one marked. A
    /// click hands that 1-based page number back through SetParentPageNumber.
    /// </summary>
    public class PagingControl : ComponentBase
    {
        [Parameter]
        public EventCallback<int> SetParentPageNumber { get; set; }
        [Parameter]
        public int RowCounter { get; set; }
        [Parameter]
        public int RowsPerPage { get; set; }
        [Parameter]
        public int PageNumber { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A last page that is only partly filled still gets its button.
            int pageCount = (RowCounter + RowsPerPage - 1) / RowsPerPage;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-12 d-flex flex-wrap gap-1");
            for (int page = 1; page <= pageCount; page++)
            {
                int selected = page;
                builder.OpenElement(2, "button");
                builder.SetKey(selected);
                builder.AddAttribute(3, "type", "button");
                builder.AddAttribute(4, "class", selected == PageNumber ? "btn btn-sm btn-primary" : "btn btn-sm btn-outline-primary");
                builder.AddAttribute(5, "aria-current", selected == PageNumber ? "page" : null);
                builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetParentPageNumber.InvokeAsync(selected)));
                builder.AddContent(7, selected);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }
}
