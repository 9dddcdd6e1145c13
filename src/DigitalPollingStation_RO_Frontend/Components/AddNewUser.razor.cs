/*
 * Shows an Add user button and, once it is clicked, a hand-drawn modal holding an EditForm bound
 * to a NewUserModel. The three inputs write straight into _model through Field.
 * DataAnnotationsValidator checks the model, and only a valid submit reaches AddUserAsync, which
 * copies the model into a PollingStationUser, closes the form and then raises OnUserAdded. Cancel
 * calls Close and raises nothing. The open flag and the model are the only state kept between
 * renders.
 */
using System.Linq.Expressions;
using DigitalPollingStation_RO.Model.Models;
using DigitalPollingStation_RO_Frontend.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DigitalPollingStation_RO_Frontend.Components
{
    /// <summary>
    /// A button that opens the add user form. A valid submit hands the new user to the page through
    /// OnUserAdded; the page gives it its UserId.
    /// </summary>
    public class AddNewUser : ComponentBase
    {
        /// <summary>
        /// Raised once for each valid submit. The user it carries has UserId 0 and an empty
        /// UserAssignments list.
        /// </summary>
        [Parameter]
        public EventCallback<PollingStationUser> OnUserAdded { get; set; }

        /// <summary>
        /// While this is false, BuildRenderTree writes only the button and none of the modal.
        /// </summary>
        private bool _isOpen;
        private NewUserModel _model = new NewUserModel();

        private void Open()
        {
            _isOpen = true;
        }

        /// <summary>
        /// A fresh model also gives the form a fresh EditContext, so old messages do not linger.
        /// </summary>
        private void Close()
        {
            _isOpen = false;
            _model = new NewUserModel();
        }

        private async Task AddUserAsync()
        {
            // A new user has never signed in, which the sample data writes as 1 January 1900.
            var user = new PollingStationUser
            {
                Forename = _model.FirstName,
                Surname = _model.Surname,
                Email = _model.Email,
                LockedOut = false,
                LastLogin = new DateTime(1900, 1, 1),
            };
            // The user is built from the old model's strings before Close replaces _model. The
            // modal is already marked closed before the parent's handler is awaited, so a slow
            // handler does not keep it on screen.
            Close();
            await OnUserAdded.InvokeAsync(user);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddAttribute(2, "class", "btn btn-primary");
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Open));
            builder.AddMarkupContent(4, "<i class=\"fa-solid fa-user-plus\"></i> Add user");
            builder.CloseElement();

            // Returning here leaves the modal frames (sequence 5 to 20) out of the tree. When the
            // flag flips, Blazor inserts or removes them as a block.
            if (!_isOpen)
            {
                return;
            }

            // EditForm passes its EditContext to ChildContent, so the body is a
            // RenderFragment<EditContext>. The context is not used here, because every field reads
            // _model directly. Sequence numbers 21 to 34 belong to this inner builder.
            RenderFragment<EditContext> formContent = context => formBuilder =>
            {
                // The validator must sit inside the EditForm to attach the NewUserModel attributes
                // to its EditContext. Without it, no messages are produced and OnValidSubmit fires
                // for any input.
                formBuilder.OpenComponent<DataAnnotationsValidator>(21);
                formBuilder.CloseComponent();
                formBuilder.OpenElement(22, "div");
                formBuilder.AddAttribute(23, "class", "modal-body");
                // Each setter turns a null from InputText into an empty string, so the model never
                // holds null. Required still rejects the empty string, because it does not allow
                // empty strings by default.
                formBuilder.AddContent(24, Field("new-user-firstname", "First name", "text", () => _model.FirstName, _model.FirstName, value => _model.FirstName = value ?? string.Empty));
                formBuilder.AddContent(25, Field("new-user-surname", "Surname", "text", () => _model.Surname, _model.Surname, value => _model.Surname = value ?? string.Empty));
                formBuilder.AddContent(26, Field("new-user-email", "Email", "email", () => _model.Email, _model.Email, value => _model.Email = value ?? string.Empty));
                formBuilder.CloseElement();
                formBuilder.OpenElement(27, "div");
                formBuilder.AddAttribute(28, "class", "modal-footer");
                formBuilder.OpenElement(29, "button");
                formBuilder.AddAttribute(30, "type", "button");
                formBuilder.AddAttribute(31, "class", "btn btn-secondary");
                // Cancel is type=button, so it never submits the form. It only hides the modal and
                // discards the model.
                formBuilder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
                formBuilder.AddContent(33, "Cancel");
                formBuilder.CloseElement();
                // Submitting runs EditForm validation. If a check fails, the modal stays open and
                // each message appears beside its field.
                formBuilder.AddMarkupContent(34, "<button type=\"submit\" class=\"btn btn-primary\">Add</button>");
                formBuilder.CloseElement();
            };

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "modal fade show d-block");
            builder.AddAttribute(7, "tabindex", "-1");
            builder.AddAttribute(8, "role", "dialog");
            builder.AddAttribute(9, "aria-modal", "true");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "modal-dialog modal-dialog-centered");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "modal-content");
            builder.AddMarkupContent(14, "<div class=\"modal-header\"><h5 class=\"modal-title\">Add a new user</h5></div>");
            builder.OpenComponent<EditForm>(15);
            builder.AddAttribute(16, "Model", _model);
            // Because this is OnValidSubmit and not OnSubmit, AddUserAsync runs only after every
            // DataAnnotations check on the model has passed.
            builder.AddAttribute(17, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, AddUserAsync));
            // The browser's own checks are turned off so that the DataAnnotations messages show.
            builder.AddAttribute(18, "novalidate", true);
            builder.AddAttribute(19, "ChildContent", formContent);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // The backdrop is a sibling of the modal inside this component, so it appears and
            // disappears together with the modal.
            builder.AddMarkupContent(20, "<div class=\"modal-backdrop fade show\"></div>");
        }

        /// <summary>
        /// One labelled input with its validation message beside it. Each field is added as its own
        /// fragment, so the fixed numbers below do not clash between the three fields.
        /// </summary>
        private RenderFragment Field(string id, string label, string inputType,
            Expression<Func<string?>> field, string value, Action<string?> setValue) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mb-3");
            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "for", id);
            builder.AddAttribute(4, "class", "form-label");
            builder.AddContent(5, label);
            builder.CloseElement();
            builder.OpenComponent<InputText>(6);
            builder.AddAttribute(7, "id", id);
            builder.AddAttribute(8, "type", inputType);
            builder.AddAttribute(9, "class", "form-control");
            builder.AddAttribute(10, "Value", value);
            // Value, ValueChanged and ValueExpression together form a two-way binding.
            // ValueChanged runs the setter lambda, and ValueExpression identifies the model
            // property under which EditContext files this field's validation messages.
            builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string?>(this, setValue));
            builder.AddAttribute(12, "ValueExpression", field);
            builder.CloseComponent();
            builder.OpenComponent<ValidationMessage<string?>>(13);
            // ValidationMessage is given the same expression, so it shows exactly the messages
            // stored for that property.
            builder.AddAttribute(14, "For", field);
            builder.CloseComponent();
            builder.CloseElement();
        };
    }
}
