/*
 * Exposes one settable flag saying whether the busy panel is active.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public interface IBusyPanelService
{
    bool IsBusy { get; set; }
}
