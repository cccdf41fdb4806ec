using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

/// <summary>
/// IBreadcrumbService for the desktop apps: an ordered trail of nodes. The Current* properties
/// read and write the last node; with an empty trail CurrentUrl falls back to IndexUri.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class BreadcrumbServicer : IBreadcrumbService
{
    private readonly List<BreadcrumbNode> breadcrumbs = new();
    private readonly List<IBreadcrumbUpdateListener> listeners = new();

    public IEnumerable<BreadcrumbNode> Breadcrumbs => breadcrumbs;
    public bool HasBreadcrumbs => breadcrumbs.Count > 0;
    public string IndexUri { get; set; } = "/";

    private BreadcrumbNode current => breadcrumbs.Count > 0 ? breadcrumbs[^1] : null;

    public string CurrentUrl
    {
        get => current?.Uri ?? IndexUri;
        set { if (current != null) current.Uri = value; }
    }

    public string CurrentTitle
    {
        get => current?.Title;
        set { if (current != null) current.Title = value; }
    }

    public string CurrentSubTitle
    {
        get => current?.SubTitle;
        set { if (current != null) current.SubTitle = value; }
    }

    public void Insert(int index, BreadcrumbNode breadcrumb) => breadcrumbs.Insert(index, breadcrumb);

    public void Push(BreadcrumbNode breadcrumb) => breadcrumbs.Add(breadcrumb);

    public void Pop()
    {
        if (breadcrumbs.Count > 0)
            breadcrumbs.RemoveAt(breadcrumbs.Count - 1);
    }

    /// <summary>Removes the nodes after the given one, which stays last.</summary>
    public void PopTo(BreadcrumbNode breadcrumb)
    {
        int index = breadcrumbs.FindIndex(b => b.Equals(ref breadcrumb));
        if (index >= 0)
            breadcrumbs.RemoveRange(index + 1, breadcrumbs.Count - index - 1);
    }

    public void PopWhere(Func<BreadcrumbNode, bool> filter) => breadcrumbs.RemoveAll(b => filter(b));

    public void Clear() => breadcrumbs.Clear();

    /// <summary>Nodes shown with the given image icon get the Mud icon instead.</summary>
    public void ReplaceIcon(string icon, string mudIcon)
    {
        foreach (var node in breadcrumbs.Where(b => b.Icon == icon))
        {
            node.Icon = null;
            node.MudIcon = mudIcon;
        }
    }

    public void UpdateListeners()
    {
        foreach (var listener in listeners.ToArray())
            listener.StateHasChanged();
    }

    public void AddListener(IBreadcrumbUpdateListener listener) => listeners.Add(listener);

    public void RemoveListener(IBreadcrumbUpdateListener listener) => listeners.Remove(listener);
}
