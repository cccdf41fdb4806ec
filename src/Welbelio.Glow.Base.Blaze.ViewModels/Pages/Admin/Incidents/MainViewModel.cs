/*
 * Empty sealed view model that passes both constructor arguments straight to ViewModelBase.
 */
using System.ComponentModel;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Incidents
{
    /// <summary>
    /// Editors that honor this attribute hide the type from IntelliSense completion.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class MainViewModel(IBusyPage BusyPage, IChannel Channel) : ViewModelBase(BusyPage, Channel)
    {
    }
}
