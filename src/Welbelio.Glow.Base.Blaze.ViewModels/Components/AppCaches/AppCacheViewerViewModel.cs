/*
 * View model for browsing and deleting the entries of one app cache over a channel. Load sends a
 * ListKeys request for CacheId and the optional key-name filter, then rebuilds Keys from the
 * response and records HasMoreKeys. The delete and clear handlers wrap their work in
 * StartOperation/EndOperation and ask for confirmation. They then send a DeleteEntry request and
 * update Keys and SelectedKey only after the server reports success. CacheId and FilterBy_KeyName
 * must be set before Load runs; the constructor sets only QuantumSpaceId.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches;

using System.Collections.Generic;
using System.ComponentModel;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
#pragma warning disable CS1584 // XML comment has syntactically incorrect cref attribute
#pragma warning disable CS1581 // XML comment has a return cref attribute that could not be resolved
namespace Welbelio.Glow.Base.Blaze.ViewModels.Components.AppCaches
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class AppCacheViewerViewModel : ViewModelBase
    {
        #region private

        private const string msgBoxTitle = "AppCache";

        #endregion private

        #region public properties

        public long QuantumSpaceId { get; set; }
        public long CacheId { get; set; }
        /// <summary>
        /// The list object is never replaced; Load refills it, and the delete and clear handlers
        /// prune it.
        /// </summary>
        public List<KeyMV> Keys { get; } = [];

        /// <summary>
        /// Copied from the last ListKeys response, so Keys holds only the page the server returned.
        /// </summary>
        public bool HasMoreKeys { get; set; }

        /// <summary>
        /// The entry targeted by btn_Delete_Click; it is reset to null after a successful delete or
        /// clear.
        /// </summary>
        public KeyMV? SelectedKey { get; set; }
        /// <summary>
        /// Passed unchanged into the ListKeys request; null is sent as null.
        /// </summary>
        public string? FilterBy_KeyName { get; set; }

        #endregion

        #region ctor

        public AppCacheViewerViewModel(IBusyPage BusyPage, IChannel Channel, long QuantumSpaceId) : base(BusyPage, Channel)
        {
            this.QuantumSpaceId = QuantumSpaceId;
        }

        #endregion

        #region public Methods

        /// <summary>
        /// Load has no busy wrapper or catch blocks, so any failure, including cancellation,
        /// propagates to the caller.
        /// </summary>
        public async Task Load(CancellationToken cancellationToken = default)
        {
            var request = new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.ListKeys.Request { CacheId = CacheId, FilterBy_KeyName = FilterBy_KeyName };
            var response = await Channel.SendRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.ListKeys.Response>(request, cancellationToken: cancellationToken);
            // A null or unsuccessful response throws before Keys is cleared, so the previous list
            // survives a failed load; the server message, if any, is appended in parentheses on a
            // new line.
            if (response is null || !response.IsSuccess)
                throw new Exception($"Could not get cache keys{Environment.NewLine}{response?.Message?.WrapWithParenthesis()}");

            // A success response with null Keys leaves the list empty.
            Keys.Clear();
            if (response.Keys != null)
            {
                foreach (var item in response.Keys)
                {
                    Keys.Add(new KeyMV { Id = item.Id, Key = item.Key });
                }
            }
            HasMoreKeys = response.HasMoreKeys;
            // For example, a filter that matches exactly one key selects it; with zero or several
            // keys, SelectedKey is left as it was.
            if (Keys.Count == 1)
                SelectedKey = Keys.FirstOrDefault();
        }

        public async Task btn_Delete_Click()
        {
            await StartOperation();
            // The new source is exposed through BusyCancellationTokenSource, and its token goes to
            // the request; it is disposed when the using block ends.
            using (var cts = BusyCancellationTokenSource = new CancellationTokenSource())
            {
                try
                {
                    // With nothing selected, the method does only the StartOperation/EndOperation
                    // pair.
                    if (SelectedKey is not null)
                    {
                        var cacheEntryId = SelectedKey.Id;
                        if (await ShowOperationOkCancel("Are you sure you want to delete cache entry?"))
                        {
                            BusyOperationIcon = OperationIcons.Loading;
                            BusyStatusMsg = "Deleting...";
                            var request = new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.DeleteEntry.Request
                            {
                                CacheId = CacheId,
                                EntryId = SelectedKey.Id
                            };
                            var response = await Channel.SendRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.DeleteEntry.Response>(request, cancellationToken: cts.Token);
                            if (response is null || !response.IsSuccess)
                                throw new Exception($"Could not delete cache entry{Environment.NewLine}{response?.Message?.WrapWithParenthesis()}");

                            // The entry is removed locally only after the server succeeds; the
                            // list is not reloaded.
                            Keys.Remove(SelectedKey);
                            SelectedKey = null;
                            await ShowOperationSuccess($"Cache entry deleted successfully");
                        }
                    }
                }
                catch (OperationCanceledException ex)
                {
                    await ShowOperationCancelled(ex);
                }
                catch (Exception ex)
                {
                    await ShowOperationError(ex);
                }
                finally
                {
                    // Runs on every path, including when the user declines the confirmation.
                    await EndOperation();
                }
            }
        }

        public async Task btn_Clear_Click()
        {
            await StartOperation();
            using (var cts = BusyCancellationTokenSource = new CancellationTokenSource())
            {
                try
                {
                    if (await ShowOperationOkCancel("Are you sure you want to clear cache?" + Environment.NewLine + "(This action will delete all cache entries)"))
                    {
                        BusyOperationIcon = OperationIcons.Loading;
                        BusyStatusMsg = "Clearing Cache...";
                        // Clearing reuses the DeleteEntry request with only CacheId set, with no
                        // EntryId; the response's Deleted count is shown to the user.
                        var request = new API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.DeleteEntry.Request
                        {
                            CacheId = CacheId
                        };
                        var response = await Channel.SendRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.DeleteEntry.Response>(request, cancellationToken: cts.Token);
                        if (response is null || !response.IsSuccess)
                            throw new Exception($"Could not clear cache{Environment.NewLine}{response?.Message?.WrapWithParenthesis()}");

                        // The local list is emptied only after server success.
                        Keys.Clear();
                        SelectedKey = null;
                        await ShowOperationSuccess($"Cache cleared successfully.{Environment.NewLine}Deleted {response.Deleted} entries.");
                    }
                }
                catch (OperationCanceledException ex)
                {
                    await ShowOperationCancelled(ex);
                }
                catch (Exception ex)
                {
                    await ShowOperationError(ex);
                }
                finally
                {
                    await EndOperation();
                }
            }
        }

        #endregion Public Methods

        /// <summary>
        /// Holds the id and key copied from a ListKeys item; Id is the value sent as EntryId on
        /// delete.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class KeyMV
        {
            public long Id { get; set; }
            public string? Key { get; set; }
        }
    }
}
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
#pragma warning restore CS1584 // XML comment has syntactically incorrect cref attribute
#pragma warning restore CS1581 // XML comment has a return cref attribute that could not be resolved
