/*
 * One breadcrumb entry holding a title, two icon strings, a link and a subtitle. Equals compares
 * all five fields by string value, so two separate instances with the same text count as equal.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public class BreadcrumbNode
{
    public string Title;

    public string Icon;

    public string MudIcon;

    public string Uri;

    public string SubTitle;

    public bool Equals(ref BreadcrumbNode other)
    {
        return other.Title == Title
            && other.Icon == Icon
            && other.MudIcon == MudIcon
            && other.Uri == Uri
            && other.SubTitle == SubTitle
            ;
    }
}
