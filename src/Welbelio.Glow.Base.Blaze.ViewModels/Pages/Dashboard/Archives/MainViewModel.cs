using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives;
using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Archives
{
    /// <summary>
    /// <see cref="ViewModelBase"/> for the application's dashboard page for holograms.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)] // Hide from Razor.NET.
    public sealed class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// List of holograms to be bound to the visual bindign of the UI
        /// </summary>
        public List<Archive> Archives { get; set; } = new();

        /// <summary>
        /// Create a <see cref="MainViewModel"/> instance.
        /// </summary>
        /// <param name="BusyPage"></param>
        /// <param name="Channel"></param>
        public MainViewModel(IBusyPage BusyPage, IChannel Channel)
            : base(BusyPage, Channel)
        {
        }

        #region Action Methods

        /// <summary>
        /// Updates the local cache of available deployed holograms.
        /// </summary>
        /// <returns></returns>
        public async Task UpdateArchives()
        {
            // MustHaveValidHolograms is always true, so this page never asks for archives without
            // that filter.
            var response = await Channel.SendRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.List.Response>(new API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.List.Request()
            {
                MustHaveValidHolograms = true
            });

            // A null response counts as a failure. The ?. then passes null into
            // WrapWithParenthesis instead of throwing.
            if (response is null || !response.IsSuccess)
            {
                await ShowOperationError("Could not get archives" + Environment.NewLine + response?.Message.WrapWithParenthesis());
                return;
            }

            // The list is cleared only after a successful response. When the request fails, the
            // previously shown archives stay in place.
            Archives.Clear();
            if (response.Archives != null)
                foreach (var r in response.Archives)
                {
                    // A new Archive object is built for every entry, rather than reusing the
                    // response objects. IsDeployed is worked out by comparing each HologramId with
                    // the response's DeployedHologramId.
                    Archives.Add(new Archive()
                    {
                        DeploymentId = r.DeploymentId,
                        HologramId = r.HologramId,
                        DeploymentVersion = r.DeploymentVersion,
                        DeploymentTimestampUTC = r.DeploymentTimestamp, // for timestamp.
                        Description = r.Description,
                        IsDeployed = r.HologramId == response.DeployedHologramId,
                    });
                }
        }
        #endregion

        public async Task ctxMenu_Delete_Click(Archive ctx)
        {
            // Every StartOperation is matched by the EndOperation in finally. This holds on each
            // early return, on a declined confirmation and on an exception.
            await StartOperation("ARCHIVES");

            try
            {
                if (ctx is null)
                {
                    await ShowOperationError("No archive selected!");
                    return;
                }

                // HologramId is nullable on Archive. Returning here is what lets the cast and
                // null-forgiving operator in the request below go through without throwing.
                if (ctx.HologramId is null)
                {
                    await ShowOperationError("Selected deployment has no hologram!");
                    return;
                }

                // The currently deployed package is refused here, before any confirmation is asked
                // for.
                if (ctx.IsDeployed)
                {
                    await ShowOperationError("Cannot delete a hologram that is currently deployed!");
                    return;
                }

                var confirm = await ShowOperationOkCancel($"Are you sure you want to delete archived hologram {ctx.HologramId}?", OperationIcons.Warning, "Cancel", "Delete!", true);

                if (!confirm)
                    return;

                // The icon switches to busy only after the operator confirms, so the confirmation
                // dialog keeps the warning icon.
                BusyOperationIcon = OperationIcons.Loading;

                var response = await Channel.SendRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.Delete.Response>(new API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.Delete.Request()
                {
                    HologramId = (long)ctx.HologramId!,
                });

                if (response is null || !response.IsSuccess)
                {
                    await ShowOperationError("Could not delete archive" + Environment.NewLine + response?.Message.WrapWithParenthesis());
                    return;
                }
                // The list is refreshed before the success message is shown. If the refresh fails,
                // UpdateArchives reports its own error, and the success message below still
                // follows.
                await UpdateArchives();

                await ShowOperationSuccess("Archive deleted successfully!");
            }
            catch (Exception e) { DebugEx.Assert(e); }
            finally
            {
                await EndOperation();
            }
        }

        public async Task btn_Purge_Click()
        {
            await StartOperation("ARCHIVES");

            try
            {
                var confirm = await ShowOperationOkCancel($"Are you sure you want to delete ALL archived hologram?", OperationIcons.Warning, "Cancel", "Delete!", true);

                // Declining returns straight away. No request is sent, and the list is not
                // refreshed.
                if (!confirm)
                    return;

                BusyOperationIcon = OperationIcons.Loading;

                // This is the same Delete request as a single delete, but with HologramId left
                // unset. That unset id is the only thing that makes this request a purge, and no
                // IsDeployed check runs first.
                var response = await Channel.SendRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.Delete.Response>(new API.Internal.Lighthouse.SPChannelMessages.qSpace.Archives.Delete.Request()
                {
                });

                if (response is null || !response.IsSuccess)
                {
                    await ShowOperationError("Could not purge archives" + Environment.NewLine + response?.Message.WrapWithParenthesis());
                    return;
                }
                // This refresh replaces the list with whatever the server still reports after the
                // purge.
                await UpdateArchives();

                await ShowOperationSuccess("Archives deleted successfully!");
            }
            catch (Exception e) { DebugEx.Assert(e); }
            finally
            {
                await EndOperation();
            }
        }

        /// <summary>
        /// Represents an archive.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)] // Hide from Razor.NET.
        public sealed class Archive
        {
            /// <summary>
            /// Blockchain transaction id of the Deployment.
            /// </summary>
            public long DeploymentId { get; set; }

            /// <summary>
            /// Product's corresponding HologramVersionId
            /// </summary>
            public long? HologramId { get; set; }

            /// <summary>
            /// Deployment version a.k.a. whole number based on how many deployments have been made.
            /// </summary>
            public ulong DeploymentVersion { get; set; }

            /// <summary>
            /// Timestamp in DateTime format
            /// </summary>
            public DateTime DeploymentTimestampUTC { get; set; }

            /// <summary>
            /// Cursor description of the deployment
            /// </summary>
            public string Description { get; set; }


            #region Convenience Derived Properties

            /// <summary>
            /// Complete string of properties' DisplayRepresentation property together.
            /// </summary>
            public string FullString => $"DeploymentId : {DeploymentId}\r\nHologramId : {HologramId}\r\nDeployment Version : {DeploymentVersion}";

            /// <summary>
            /// Timestamp in String format using <see cref="Helpers.FullDateTimePattern"/>
            /// </summary>
            public string TimestampLongLocal => DeploymentTimestampUTC.ToLocalTime().ToString(Helpers.FullDateTimePattern) + " (Local)";

            /// <summary>
            /// Timestamp in UTC.
            /// </summary>
            public string TimestampLongUTC => DeploymentTimestampUTC.ToString(Helpers.FullDateTimePattern) + " (UTC)";

            /// <summary>
            /// <see cref="TimestampLongLocal"/> and <see cref="TimestampLongUTC"/> combined with newline.
            /// </summary>
            public string TimestampString => TimestampLongLocal + "\r\n" + TimestampLongUTC;

            /// <summary>
            /// Timestamp in DateTime format in human friendly string.
            /// </summary>
            public string TimestampPassed => (DateTime.UtcNow - DeploymentTimestampUTC).HumanFriendlyTimeSpan() + " ago";
            #endregion

            /// <summary>
            /// If this <see cref="DeploymentId"/> is currently deployed.
            /// </summary>
            public bool IsDeployed { get; set; } = false;
        }
    }
}
