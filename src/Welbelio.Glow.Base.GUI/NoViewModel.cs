/*
 * Declares a view model with no members of its own; its constructor hands both arguments unchanged
 * to ViewModelBase.
 */
using Welbelio.Glow.Base.Blaze.ViewModels;

namespace Welbelio.Glow.Base.GUI;
public class NoViewModel : ViewModelBase
{
    public NoViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel) {
    }
}
