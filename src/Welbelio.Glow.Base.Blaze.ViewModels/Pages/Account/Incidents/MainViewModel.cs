
/*
 * Asks the user to confirm, sends a delete request for archived incidents over the channel, then
 * reports the deleted count or the failure message, all inside a busy operation opened and closed
 * through the base class.
 */
using Welbelio;

using System;
using System.ComponentModel;
using System.Threading.Tasks;

using Lighthouse = Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account.Incidents
{
    /// <summary>
    /// Main <see cref="INotifyPropertyChanged"/> implementation for <see cref="View.Pages.Account.Incidents.Main"/>.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Initiates a new instance of <see cref="MainViewModel"/> View Model.
        /// </summary>
        public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base (BusyPage, Channel)
        {
        }

        public async Task btn_PurgeArchived_Click()
        {
            // Opens the busy operation before the try, so the finally block always has one to
            // close.
            await StartOperation("PURGE ARCHIVED");
            try
            {
                // The request is sent only when the confirmation returns true; otherwise control
                // goes straight to the finally block.
                if (await ShowOperationOkCancel("Are you sure you want to delete all archived incidents ?", OperationIcons.Question, "Cancel", "Delete!"))
                {
                    BusyOperationIcon = OperationIcons.Delete;
                    // PurgeArchived set and SystemIncidents cleared limit the deletion to archived
                    // incidents.
                    var Request = new Lighthouse.SPChannelMessages.qSpace.Incidents.Delete.Request()
                    {
                        SystemIncidents = false,
                        PurgeArchived = true
                    };
                    var Response = await Channel.SendSystemRequestAsync<Lighthouse.SPChannelMessages.qSpace.Incidents.Delete.Response>(Request);
                    // A null response counts as a failure; its null-conditional message is null,
                    // so nothing is appended after the newline.
                    if (Response is null || Response.IsSuccess is false)
                    {
                        await ShowOperationError("Could not delete archived incidents" + Environment.NewLine + Response?.Message?.WrapWithParenthesis());
                    }
                    else
                    {
                        // Deleted is the count carried by the response, e.g. 12 gives "12 archived
                        // incidents deleted successfully!".
                        await ShowOperationSuccess(Response.Deleted + " archived incidents deleted successfully!");
                    }
                }
            }
            catch (Exception ex)
            {
                // this cannot happen
                Welbelio.DebugEx.Assert(ex);
            }
            finally
            {
                // Runs after success, error, a declined confirmation or a caught exception, so the
                // busy state is always cleared.
                await EndOperation();
            }
        }

    }
}
