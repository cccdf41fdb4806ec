/*
 * Shows a log scope as an expansion panel whose title is the scope's bracketed value. Its body is
 * a nested LogEntries for the scope's entries, and that LogEntries in turn uses this component for
 * inner scopes.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;

namespace Welbelio.Glow.Blaze.Components.OrphanRayInspector
{
    public class ScopeLogEntry : ComponentBase
    {
        #region Properties

        [Parameter]
        public OrphanRayInspectorViewModel.ScopeLogEntryMV Model { get; set; }

        #endregion


        #region Rendering

        /// <summary>
        /// Every render builds an outer div with a fixed margin and border style, holding one
        /// MudExpansionPanel.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "margin: 4px 0px; border-color: #666; border-width:1px;");

            builder.OpenComponent<MudExpansionPanel>(3);
            // The panel starts open, so the scope's entries are visible without a click.
            builder.AddComponentParameter(4, "Expanded", true);
            builder.AddAttribute(5, "TitleContent", (RenderFragment)(titleBuilder =>
            {
                titleBuilder.OpenElement(6, "div");
                titleBuilder.AddAttribute(7, "style", "display:flex;");
                titleBuilder.OpenElement(9, "span");
                titleBuilder.AddAttribute(10, "style", "font-size:11px; margin: auto 0px; margin-left:10px;");
                // ScopeValueBracked is added as encoded text inside a small, vertically centred
                // span.
                titleBuilder.AddContent(12, Model.ScopeValueBracked);
                titleBuilder.CloseElement();
                titleBuilder.CloseElement();
            }));
            builder.AddAttribute(13, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                // A null Entries list leaves the panel body empty instead of handing null to
                // LogEntries, which would fail while enumerating it.
                if (Model.Entries != null)
                {
                    contentBuilder.OpenComponent<LogEntries>(14);
                    contentBuilder.AddComponentParameter(15, "Entries", Model.Entries);
                    contentBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }

        #endregion
    }
}
