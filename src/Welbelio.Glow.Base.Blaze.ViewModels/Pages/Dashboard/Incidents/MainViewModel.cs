/*
 * Adds no members of its own and passes both constructor dependencies to ViewModelBase.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Incidents;

/// <summary>
/// Keeps the class out of editor completion lists.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel(IBusyPage BusyPage, IChannel Channel) : ViewModelBase(BusyPage, Channel)
{
}
