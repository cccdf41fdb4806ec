
/*
 * Defines a view model that passes its busy page and channel straight to the base class.
 */
namespace Welbelio.Glow.Base.Blaze.ViewModels.Components.Analytics;

/// <summary>
/// Hides this class from IntelliSense completion lists.
/// </summary>
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class AnalyticsViewerViewModel : ViewModelBase
{
	public AnalyticsViewerViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
	{
	}

	public async System.Threading.Tasks.Task Load()
	{
	}
}
