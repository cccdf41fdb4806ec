/*
 * Wraps one chunk of log entries and renders them through LogEntries. It re-renders whenever the
 * chunk raises OnUpdate. The handler is attached to the Chunk present at initialization, so Chunk
 * must be set by then, and Dispose detaches it again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using System;
using System.Collections.Generic;

namespace Welbelio.Glow.Blaze.Components.OrphanRayInspector
{
    public class LogEntriesChunk : ComponentBase, IDisposable
    {
        #region Parameters

        [Parameter]
        public OrphanRayInspectorViewModel.EntryChunkMV Chunk { get; set; }

        #endregion


        #region Lifecycle

        protected override void OnInitialized()
        {
            Chunk.OnUpdate += onUpdated;
        }

        #endregion


        #region Rendering

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<LogEntries>(0);
            builder.AddComponentParameter(1, "Entries", Chunk.Entries);
            builder.CloseComponent();
        }

        #endregion


        #region Methods

        /// <summary>
        /// StateHasChanged throws when called off the renderer's dispatcher, which happens when
        /// OnUpdate is raised on another thread. The catch then schedules the re-render on the
        /// dispatcher through InvokeAsync.
        /// </summary>
        void onUpdated(object sender, EventArgs e)
        {
            try
            {
                this.StateHasChanged();
            }
            catch
            {
                this.InvokeAsync(() =>
                {
                    this.StateHasChanged();
                });
            }
        }

        /// <summary>
        /// Detaches the handler so the chunk stops calling into a disposed component; any exception
        /// while detaching is ignored.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Chunk.OnUpdate -= onUpdated;
            }
            catch
            {}
        }

        #endregion
    }
}
