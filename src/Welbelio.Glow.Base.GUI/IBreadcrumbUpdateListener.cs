/*
 * Single redraw callback that breadcrumb listeners implement.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public interface IBreadcrumbUpdateListener
{
    void StateHasChanged();
}
