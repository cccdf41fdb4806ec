/*
 * Contract for a breadcrumb trail of BreadcrumbNode entries. Callers push, insert and pop nodes,
 * or pop up to a given node or by a filter. They also track the current page's url, title and
 * subtitle. A set of IBreadcrumbUpdateListener objects sits alongside an UpdateListeners call.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public interface IBreadcrumbService
{
    IEnumerable<BreadcrumbNode> Breadcrumbs { get; }
    bool HasBreadcrumbs { get; }
    string IndexUri { get; set; }
    string CurrentUrl { get; set; }
    string CurrentTitle { get; set; }
    string CurrentSubTitle { get; set; }

    public void Insert(int index, BreadcrumbNode breadcrumb);
    public void Push(BreadcrumbNode breadcrumb);

    public void Pop();
    public void PopTo(BreadcrumbNode breadcrumb);
    public void PopWhere(Func<BreadcrumbNode, bool> filter);

    public void Clear();

    public void ReplaceIcon(string icon, string mudIcon);

    public void UpdateListeners();
    public void AddListener(IBreadcrumbUpdateListener listener);
    public void RemoveListener(IBreadcrumbUpdateListener listener);
}
