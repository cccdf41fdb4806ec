/*
 * Shows a list of log entries in pages of 400 and opens dialogs for one entry's state data or
 * exception text. Assigning Entries rebuilds Pages and goes back to the first page. The page
 * buttons call setPage, which moves the IsSelected flag from the old page to the new one and
 * re-renders the component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;
using MudBlazor.Utilities;

using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.GUI.Components;
using static Welbelio.Glow.Base.Blaze.ViewModels.Components.RayLogsInspectorViewModel;

using BlazorContextMenu;

using System.Web;

namespace Welbelio.Glow.Blaze.Components.RayInspector
{
    public partial class LogEntries : ComponentBase
    {
        /// <summary>
        /// Backing field for Entries. The setter also rebuilds Pages from this list.
        /// </summary>
        private List<LogEntryMV> _Entries;

        private readonly List<LogPage> Pages = [];

        private sealed class LogPage
        {
            public int Index { get; init; }
            public List<LogEntryMV> Entries { get; init; }

            public bool IsSelected { get; set; }

            public int PageNumber => Index + 1;
        }
        /// <summary>
        /// Empty page passed as the fallback to TryGetOrDefault, for when CurrentPageIndex matches
        /// no page in Pages.
        /// </summary>
        private static readonly LogPage NullPage = new() { Entries = [] };


        [Inject]
        private IDialogService DialogService { get; set; }

        [Parameter]
        public List<LogEntryMV> Entries
        {
            get => _Entries;
            set
            {
                _Entries = value;
                // A new list discards the old pages and resets the index, so the view always
                // returns to the first page.
                updatePages(value);
            }
        }

        private const int PageSize = 400;

        public int PageCount { get; set; }
        public int CurrentPageIndex { get; set; }

        LogPage CurrentPage => Pages.TryGetOrDefault(CurrentPageIndex, NullPage);

        private void updatePages(List<LogEntryMV> entries)
        {
            Pages.Clear();

            PageCount = 0;
            CurrentPageIndex = 0;

            // A list of fewer than 400 entries, empty included, becomes one page with Index 0 that
            // holds the passed list itself.
            if (entries.Count < PageSize)
            {
                Pages.Add(new LogPage { Entries = entries, IsSelected = true});
                PageCount = 1;
                return;
            }

            // Chunk splits larger lists in order. For example, 1000 entries give pages of 400, 400
            // and 200, and PageCount ends at 3.
            foreach(var chunk in entries.Chunk(PageSize))
            {
                Pages.Add(new LogPage { Index = PageCount, Entries = chunk.ToList() });
                PageCount++;
            }

            Pages[0].IsSelected = true;
        }

        private void setPage(int pageIndex)
        {
            // The flag on the old page is cleared before the index changes, so only one page stays
            // marked as selected.
            try { CurrentPage.IsSelected = false; } catch { }
            // Clamp keeps the index between 0 and PageCount - 1. For example, Previous on the
            // first page passes -1, which is bounded to 0.
            CurrentPageIndex = pageIndex.Clamp(0, PageCount - 1);
            try { CurrentPage.IsSelected = true; } catch { }
            StateHasChanged();
        }

        private async Task btn_SetPage_Click(LogPage page)
        {
            setPage(page.Index);
        }
        private async Task btn_PreviousPage_Click()
        {
            setPage(CurrentPageIndex - 1);
        }
        private async Task btn_NextPage_Click()
        {
            setPage(CurrentPageIndex + 1);
        }

        private async Task btn_LogEntryStateData_Click(SingleLogEntryMV ctx)
        {
            try
            {
                // A null context returns without opening a dialog. A null Model passes null text
                // to the dialog.
                if (ctx is null) return;
                var jsonText = ctx.Model?.State;

                await JsonEditorDialog.ShowEditor(DialogService, "State Data", jsonText);
            }
            catch (Exception e)
            {
                // Any exception from opening the dialog goes to Assert and does not leave the
                // click handler.
                e.Assert();
            }
        }

        private async Task btn_LogEntryExceptionData_Click(SingleLogEntryMV ctx)
        {
            try
            {
                if (ctx is null) return;
                var exceptionText = ctx.Model?.Exception;
                await ExceptionViewer.ShowDialog(DialogService, exceptionText);
            }
            catch (Exception e)
            {
                e.Assert();
            }
        }
    }
}
