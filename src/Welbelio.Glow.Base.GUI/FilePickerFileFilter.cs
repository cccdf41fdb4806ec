/*
 * Names one file-type filter and the list of extensions it covers.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class FilePickerFileFilter
{
    public string Name { get; set; }
    public List<string> Extensions { get; set; }
}
