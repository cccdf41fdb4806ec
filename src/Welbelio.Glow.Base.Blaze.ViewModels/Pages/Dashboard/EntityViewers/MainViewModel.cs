/*
 * A sealed view model that adds no members and only forwards its dependencies to ViewModelBase.
 */
using System.ComponentModel;

using Welbelio.SPChannel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.EntityViewers;

/// <summary>
/// Keeps the class out of editor completion lists; it still compiles and runs normally.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
	public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
	{
	}
}
