/*
 * Settings for a save-file picker: title, default extension, suggested file name, starting folder
 * and type filters.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class FilePickerSaveOptions
{
    public string Title { get; set; }
    public string DefaultExtension { get; set; }
    public string Filename { get; set; }
    public string StartLocation { get; set; }
    /// <summary>
    /// Starts as true, so the overwrite prompt stays on unless a caller sets it to false.
    /// </summary>
    public bool ShowOverwritePrompt { get; set; } = true;
    public List<FilePickerFileFilter> Filters { get; set; }
}
