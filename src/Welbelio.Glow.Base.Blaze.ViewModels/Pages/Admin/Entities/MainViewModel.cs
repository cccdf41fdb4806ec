/*
 * Sealed view model for an entity admin page; it forwards both constructor dependencies to
 * ViewModelBase and adds only a message-box title constant.
 */
using System.ComponentModel;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Entities;

/// <summary>
/// Hides the class from editor IntelliSense listings.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel(IBusyPage BusyPage, IChannel Channel) : ViewModelBase(BusyPage, Channel)
{
    public const string msgBoxTitle = "ENTITY ADMIN PANEL";
}
