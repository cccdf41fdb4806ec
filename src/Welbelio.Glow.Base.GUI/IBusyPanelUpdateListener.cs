/*
 * Busy panel view contract: an update callback, plus focus, which targets no button or one of two.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public interface IBusyPanelUpdateListener
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum FocusTargets
    {
        None,
        Button1,
        Button2,
    }

    void OnUpdate();
    Task focus(FocusTargets target);
}
