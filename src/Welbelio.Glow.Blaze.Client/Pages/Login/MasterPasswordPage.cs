/*
 * Renders an unlock page whose password field sits inside an EditForm card. Submitting hashes the
 * trimmed input and asks DB.UsePassword to accept it. On success it stores the hash in
 * Registry.MasterPassword and reloads the app at the root. A rejected hash sets IsInvalidPassword,
 * which shows an error line under the field until the next edit clears it through the Password
 * setter. The render tree is built by hand, with nested RenderFragment lambdas for the field, the
 * button and the card passed into the form's ChildContent.
 */
using Microsoft.AspNetCore.Components;
using Welbelio.Glow.Base.GUI.Layouts;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using MudBlazor;
using System;
using System.Threading.Tasks;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Login;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;
using Welbelio.Glow.Blaze.Shared;
using Welbelio.Cryptography;
using PBlazorEx = Welbelio.Glow.Base.GUI.BlazorHelpers;

namespace Welbelio.Glow.Blaze.Pages.Login
{
    [Layout(typeof(NoLayout))]
    [Route("/Login/MasterPassword")]
    public class MasterPasswordPage : PageBase<MainViewModel>
    {
        /// <summary>
        /// Empty model that only satisfies EditForm's need for a Model; nothing is bound to it, so
        /// no field validation runs.
        /// </summary>
        object model = new object() { };

        #region uri
        /// <summary>
        /// Passed with the password to Hashing.ComputeSha512, so changing it changes the hash
        /// produced for the same password.
        /// </summary>
        public const int TimesToHash = 10000;

        /// <summary>
        /// Hides the base BuildURI and builds the address from the segments Login and
        /// MasterPassword.
        /// </summary>
        public static new string BuildURI() => PBlazorEx.BuildUri(["Login", "MasterPassword"]);
        #endregion uri


        #region DI
        [Inject]
        private ILogger<MasterPasswordPage> logger { get; set; } = default!;
        #endregion DI

        #region Properties

        private string? password;
        private string? Password
        {
            get => password;
            // Clearing IsInvalidPassword on every change hides the error once the user edits, and
            // with Immediate set on the field that happens on each keystroke.
            set
            {
                password = value;
                IsInvalidPassword = false;

            }
        }

        // Model properties
        public bool IsInvalidPassword { get; set; } = false;

        #endregion Properties

        #region Overrides

        protected override MainViewModel ConstructViewModel()
        {
            return new MainViewModel(this, ConnectionManager);
        }

        #endregion Overrides


        #region Layout

        /// <summary>
        /// Sequence numbers are fixed literals, unique within each builder, so Blazor's diff can
        /// match frames between renders; computing them at runtime would defeat that matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // page title
            builder.OpenComponent<PageTitleEx>(0);
            builder.AddComponentParameter(1, "NoInfo", true);
            builder.AddComponentParameter(2, "Title", "Unlock");
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n\r\n\r\n\r\n\r\n ");

            // password text field and error message
            RenderFragment cardContent = contentBuilder =>
            {
                contentBuilder.OpenComponent<MudTextField<string>>(13);
                contentBuilder.AddComponentParameter(14, "Label", "Master Password");
                contentBuilder.AddComponentParameter(15, "AutoFocus", true);
                contentBuilder.AddComponentParameter(16, "InputType", InputType.Password);
                contentBuilder.AddComponentParameter(17, "Immediate", true);
                contentBuilder.AddComponentParameter(18, "Value", Password);
                // Hand-written two-way binding: the field shows Password and writes back through
                // its setter.
                contentBuilder.AddComponentParameter(19, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Password = value));
                contentBuilder.CloseComponent();
                // The error markup is emitted only between a rejected submit and the next edit.
                if (IsInvalidPassword)
                    contentBuilder.AddMarkupContent(20, "<div style=\"margin-top:20px; color:#F33; font-size:13px; font-weight:600;\">Invalid password! Please try again</div>");
            };

            // continue button
            RenderFragment cardActions = actionsBuilder =>
            {
                actionsBuilder.OpenComponent<MudButton>(24);
                // A submit button makes a click submit the EditForm, so btn_Login_Click runs
                // through OnSubmit rather than through a click handler.
                actionsBuilder.AddComponentParameter(25, "ButtonType", ButtonType.Submit);
                actionsBuilder.AddComponentParameter(26, "Variant", Variant.Filled);
                actionsBuilder.AddComponentParameter(27, "Color", Color.Primary);
                actionsBuilder.AddComponentParameter(28, "Class", "ml-auto");
                actionsBuilder.AddComponentParameter(29, "Style", "padding: 10px 50px;");
                actionsBuilder.AddAttribute(30, "ChildContent", (RenderFragment)(buttonBuilder =>
                    buttonBuilder.AddMarkupContent(31, "<img src=\"/img/locked.png\" width=\"24\" height=\"24\" style=\"margin-right:6px;\">Continue")));
                actionsBuilder.CloseComponent();
            };

            // card
            RenderFragment<EditContext> formContent = context => cardBuilder =>
            {
                cardBuilder.OpenComponent<MudCard>(8);
                cardBuilder.AddComponentParameter(9, "Style", "max-width:500px;");
                cardBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(innerBuilder =>
                {
                    innerBuilder.OpenComponent<MudCardContent>(11);
                    innerBuilder.AddAttribute(12, "ChildContent", cardContent);
                    innerBuilder.CloseComponent();
                    innerBuilder.AddMarkupContent(21, "\r\n\r\n            ");
                    innerBuilder.OpenComponent<MudCardActions>(22);
                    innerBuilder.AddAttribute(23, "ChildContent", cardActions);
                    innerBuilder.CloseComponent();
                }));
                cardBuilder.CloseComponent();
            };

            // form
            builder.OpenComponent<EditForm>(4);
            builder.AddComponentParameter(5, "Model", model);
            // OnSubmit fires on every submit without checking validation; btn_Login_Click is
            // wrapped as an EditContext callback that never reads the context.
            builder.AddComponentParameter(6, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(btn_Login_Click)));
            builder.AddAttribute(7, "ChildContent", formContent);
            builder.CloseComponent();
            builder.AddMarkupContent(32, "\r\n<br>\r\n<br>");
        }

        #endregion Layout


        #region Events

        private async Task btn_Login_Click()
        {
            // handle click
            try
            {
                var password = Password.TrimOrNull();
                // When TrimOrNull returns null, hashing is skipped and null is passed to
                // DB.UsePassword.
                var passwordHashed = password == null ? null : Hashing.ComputeSha512(password, TimesToHash);
                if (DB.UsePassword(passwordHashed) == false)
                {
                    // Nothing is stored on rejection; after the handler returns, Blazor re-renders
                    // and the flag shows the error.
                    IsInvalidPassword = true;
                    return;
                }

                // Store password
                Registry.MasterPassword = passwordHashed;

                // forceLoad set to true reloads the app from the server instead of routing on the
                // client.
                NavigationManager.NavigateTo("/", true);
            }
            catch { }
        }

        #endregion Events

    }
}
