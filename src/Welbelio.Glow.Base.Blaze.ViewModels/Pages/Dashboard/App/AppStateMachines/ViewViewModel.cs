/*
 * Keeps the queue id passed to its constructor, next to the busy page and channel handed to
 * ViewModelBase; msgBoxTitle holds the title text for this view.
 */
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppStateMachines
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ViewViewModel : ViewModelBase
    {
        private const string msgBoxTitle = "App State Machines";

        public readonly long QueueId;

        public ViewViewModel(IBusyPage BusyPage, IChannel Channel, long QueueId) : base(BusyPage, Channel)
        {
            this.QueueId = QueueId;
        }

        public async Task LoadAsync(CancellationToken cancellationToken = default)
        {

        }
    }
}
