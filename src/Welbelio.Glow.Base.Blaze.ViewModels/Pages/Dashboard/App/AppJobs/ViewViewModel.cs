/*
 * Holds the queue id for the app-jobs view page, built on ViewModelBase with a busy page and a
 * channel.
 */
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.SPChannel;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppJobs
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class ViewViewModel : ViewModelBase
	{
		private const string msgBoxTitle = "App Jobs";

		/// <summary>
		/// Set once in the constructor and fixed for the instance's lifetime.
		/// </summary>
		public readonly long QueueId;

		public ViewViewModel(IBusyPage BusyPage, IChannel Channel,
			long QueueId) : base(BusyPage, Channel)
		{
			this.QueueId = QueueId;
		}

		public async Task LoadAsync(System.Threading.CancellationToken cancellationToken = default)
		{ }
	}
}
