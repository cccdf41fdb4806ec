/*
 * Settings for a folder picker: the dialog title and the starting folder.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class FolderPickerOptions
{
    public string Title { get; set; }
    public string StartLocation { get; set; }
}
