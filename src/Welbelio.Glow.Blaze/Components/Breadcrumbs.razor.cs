/*
 * Renders the breadcrumb trail from an injected breadcrumb service as a row of small text buttons,
 * each preceded by a ">" separator. On initialization the component registers as the service's
 * update listener and copies the service's nodes into a local list in reversed order. Every later
 * notification repeats that copy and re-renders. A click pops the service back to the chosen node
 * and navigates to its Uri, and Dispose removes the listener registration.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;
using Welbelio.Glow.Base.GUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze.Components
{
    public class Breadcrumbs : ComponentBase, IDisposable, IBreadcrumbUpdateListener
    {
        #region Private Properties

        /// <summary>
        /// Local copy of the service's nodes in display order, rebuilt in place by update and read
        /// by BuildRenderTree.
        /// </summary>
        private List<BreadcrumbNode> breadcrumbs = new();

        #endregion Private Properties

        #region Public Properties

        [Inject] protected Microsoft.AspNetCore.Components.NavigationManager NavigationManager { get; set; }
        [Inject] private IBreadcrumbService BreadcrumbService { get; set; }

        #endregion Public Properties

        #region Protected Methods

        protected override void OnInitialized()
        {
            base.OnInitialized();
            BreadcrumbService?.AddListener(this);

            // Fills the list at once so the first render already shows the current trail instead
            // of waiting for a notification.
            update();
        }

        /// <summary>
        /// Explicit interface implementation: the service calls this on changes, and it stays
        /// separate from ComponentBase.StateHasChanged, which update calls by simple name.
        /// </summary>
        void IBreadcrumbUpdateListener.StateHasChanged()
        {
            update();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            foreach (var breadcrumb in breadcrumbs)
            {
                builder.AddMarkupContent(0, "<span>&gt;</span>\r\n    ");
                builder.OpenComponent<MudButton>(1);
                builder.AddComponentParameter(2, "Variant", Variant.Text);
                // The lambda captures the foreach variable, which C# scopes per iteration, so each
                // button pops to its own node.
                builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => breadcrumbClicked(breadcrumb)));
                builder.AddComponentParameter(4, "Class", "px-2");
                builder.AddComponentParameter(5, "Size", Size.Small);
                builder.AddComponentParameter(6, "Style", "min-width: 40px;");
                builder.AddAttribute(7, "ChildContent", (RenderFragment)(content => renderBreadcrumbContent(content, breadcrumb)));
                builder.CloseComponent();
            }
        }

        #endregion Protected Methods

        #region Private Methods

        private void update()
        {
            breadcrumbs.Clear();
            breadcrumbs.AddFromSource(BreadcrumbService.Breadcrumbs);
            // Reverses the copied sequence, so the node the source yields last is shown first.
            breadcrumbs.Reverse();
            StateHasChanged();
        }

        private async Task breadcrumbClicked(BreadcrumbNode breadcrumb)
        {
            BreadcrumbService.PopTo(breadcrumb);
            NavigationManager.NavigateTo(breadcrumb.Uri);
        }

        private void renderBreadcrumbContent(RenderTreeBuilder builder, BreadcrumbNode breadcrumb)
        {
            // icon (image or mud icon)
            if (breadcrumb.Icon != null)
            {
                builder.OpenElement(0, "img");
                builder.AddAttribute(1, "src", breadcrumb.Icon);
                builder.AddAttribute(2, "width", "22");
                builder.AddAttribute(3, "height", "22");
                builder.CloseElement();
            }
            else if (breadcrumb.MudIcon != null)
            {
                builder.OpenComponent<MudIcon>(4);
                builder.AddComponentParameter(5, "Icon", breadcrumb.MudIcon);
                builder.AddComponentParameter(6, "Size", Size.Small);
                builder.CloseComponent();
            }

            // title
            builder.OpenElement(7, "span");
            // A non-breaking space keeps a gap before the title that cannot collapse or wrap away.
            builder.AddContent(8, "\u00A0");
            builder.AddContent(9, breadcrumb.Title);
            builder.CloseElement();

            // subtitle
            if (!string.IsNullOrEmpty(breadcrumb.SubTitle))
            {
                builder.OpenElement(10, "span");
                builder.AddAttribute(11, "style", "opacity:0.8; font-style:italic; font-size: 0.7rem;");
                builder.AddContent(12, "\u00A0");
                builder.AddContent(13, breadcrumb.SubTitle);
                builder.CloseElement();
            }
        }

        #endregion Private Methods

        public void Dispose()
        {
            // Mirrors the null-conditional registration in OnInitialized, so the service stops
            // calling back into a disposed component.
            BreadcrumbService?.RemoveListener(this);
        }
    }
}
