/*
 * Settings for an open-file picker: dialog title, whether several files may be chosen, starting
 * folder and type filters.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class FilePickerOpenOptions
{
    public string Title { get; set; }
    public bool AllowMultiple { get; set; }
    public string StartLocation { get; set; }
    public List<FilePickerFileFilter> Filters { get; set; }
}
