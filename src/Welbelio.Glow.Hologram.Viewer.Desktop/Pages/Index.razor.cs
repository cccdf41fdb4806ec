/*
 * Loads a packed hologram file, taken from the first command-line argument or from a file picker,
 * and deserializes it. It keeps the hologram's header and the offset where its embedded files
 * begin. When the header lists embedded files, it exposes a download handler that sends a one-file
 * request to a save-as flow and any other request to a folder export. Both extraction paths reopen
 * the hologram file, seek to the embedded-file start offset plus the entry's offset, and inflate a
 * Deflate stream into the destination. Each operation runs between StartOperation and
 * EndOperation, and its errors are shown through ShowOperationError.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using System.IO.Compression;
using static Welbelio.Glow.SDK.Hologram;
using FileInfo = Welbelio.Glow.SDK.HologramDescriptors.FileInfo;

namespace Welbelio.Glow.Hologram.Viewer.Desktop.Pages
{
    [Route("/")]
    public partial class Index : PageBase
    {
        public static string BuildURI()
        {
            return BlazorHelpers.BuildUri(new[] { "/" });
        }

        [Inject]
        private ILogger<Index>? logger { get; set; }
        protected override async Task OnInitializedAsync()
        {
            await StartOperation(null, Message: "Loading...");
            try
            {
                // Only a non-blank first argument counts, and it is trimmed; otherwise the user is
                // asked to pick a file.
                if (Program.s_args != null && Program.s_args.Length > 0 && !string.IsNullOrWhiteSpace(Program.s_args[0]))
                {
                    Filepath = Program.s_args[0].Trim();
                }
                else
                {
                    // Ask for the path...
                    Filepath = (await PlatformServices.OpenFilePickerAsync(new()
                    {
                        Title = "Load hologram...",
                        Filters = [new() { Extensions = ["pghologram"], Name = "Hologram Files (*.pghologram)" }, new() { Extensions = ["*"], Name = "All Files" }]
                    }))?.FirstOrDefault();
                    // Cancelling the picker ends the process instead of showing an error.
                    if (string.IsNullOrWhiteSpace(Filepath))
                    {
                        Environment.Exit(0);
                    }
                }

                // This exception is caught below and shown as the operation error, so
                // MarkInitialized is never reached.
                if (!File.Exists(Filepath))
                {
                    throw new Exception($"Hologram file not found at {Filepath}");
                }

                // Async methods cannot take out parameters, so the deserializer fills these
                // holders with the header and the embedded-file start offset.
                AsyncRef<PackedHologramHeader> holoHeader = new();
                AsyncRef<long> embeddedFileStartOffset = new();
                try
                {
                    Hologram = await HologramTools.DeserializeAsync(Filepath, null, holoHeader, embeddedFileStartOffset, true);
                }
                catch (Exception ex)
                {
                    // The exception is rewrapped so the shown message gains a prefix while the
                    // original stays as the inner exception.
                    throw new Exception($"Could not deserialize Hologram. {ex.Message}", ex);
                }

                // The header and offset are copied before the null check on Hologram, so they may
                // hold values even when deserialization returned null.
                HologramHeader = holoHeader.Value;
                EmbeddedFileStartOffset = embeddedFileStartOffset.Value;

                if (Hologram == null)
                {
                    throw new Exception("Could not deserialize Hologram");
                }

                // The download handler is set only when the header lists at least one embedded
                // file; otherwise both the flag and the handler are cleared.
                if (HologramHeader != null && HologramHeader.EmbeddedFiles != null && HologramHeader.EmbeddedFiles.Count > 0)
                {
                    this.CanDownloadFiles = true;
                    FileDownloadHandler = fileDownloader;
                }
                else
                {
                    this.CanDownloadFiles = false;
                    this.FileDownloadHandler = null;
                }

                MarkInitialized();
            }
            catch (Exception ex)
            {
                await ShowOperationError(ex.Message);
            }
            finally
            {
                await EndOperation();
            }
        }

        public bool IsError { get; set; }
        public string? Filepath { get; set; }
        public Welbelio.Glow.SDK.Hologram? Hologram { get; set; }
        public PackedHologramHeader? HologramHeader { get; set; }
        public long EmbeddedFileStartOffset { get; set; }
        public bool CanDownloadFiles { get; set; }
        public Func<long, List<FileInfo>?, Task>? FileDownloadHandler { get; set; }

        /// <summary>
        /// Exactly one file takes the save-as path; null, empty or multi-file lists go to the
        /// folder export, which reports null or empty input as an error.
        /// </summary>
        private Task fileDownloader(long HologramId, List<FileInfo>? files)
        {
            if (files?.Count == 1)
            {
                return fileDownloader_Single(HologramId, files[0]);
            }
            else
            {
                return fileDownloader_Multiple(HologramId, files);
            }
        }

        public async Task fileDownloader_Single(long HologramId, FileInfo file)
        {
            await StartOperation("EXTRACTING...");
            try
            {
                // A missing file or a blank filename is reported, and no save dialog is shown.
                if (file == null || string.IsNullOrWhiteSpace(file.Filename))
                {
                    await ShowOperationError("No file available for export");
                    return;
                }

                string? destPath = await PlatformServices.SaveFilePickerAsync(new()
                {
                    Title = "Export service file...",
                    Filename = Path.GetFileName(file.Filename),
                });

                // A cancelled save dialog returns silently; the finally block still ends the
                // operation.
                if (string.IsNullOrWhiteSpace(destPath))
                {
                    return;
                }

                // extract
                PackedHologramHeader.EmbeddedFileInfo? fileInfo = HologramHeader?.EmbeddedFiles?.TryGetOrDefault(file.Hash, default) ?? null;
                // The embedded entry is looked up by the file's hash; a hash absent from the
                // header gives null here.
                if (fileInfo == null)
                {
                    await ShowOperationError($"File not found! ({file.Filename})");
                    return;
                }

                BusyStatusMsg = "Extracting file...";

                // The source is opened read-only with shared read access, independently of the
                // deserialization above.
                await using FileStream fsSrc = new(Filepath!, FileMode.Open, FileAccess.Read, FileShare.Read);

                await using (FileStream fsDst = new(destPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // Entry offsets are relative to the embedded-file area; for example, a start
                    // offset of 1000 and an entry offset of 250 seek to byte 1250.
                    fsSrc.Position = EmbeddedFileStartOffset + fileInfo.Value.Offset;

                    // leaveOpen is true, so disposing the Deflate stream leaves fsSrc open for the
                    // outer using to close.
                    await using (DeflateStream decompressionStream = new(fsSrc, CompressionMode.Decompress, true))
                    {
                        await decompressionStream.CopyToAsync(fsDst);
                    }
                }
                await ShowOperationSuccess($"File has been extracted successfully!");
            }
            catch (Exception ex)
            {
                // Failures trigger a debug assertion and are then shown to the user as the
                // operation's error message.
                DebugEx.Assert(ex, "Unhandled exception");
                await ShowOperationError(ex.Message);
            }
            finally
            {
                await EndOperation();
            }
        }

        private async Task fileDownloader_Multiple(long HologramId, List<FileInfo>? files)
        {
            await StartOperation("EXPORTING...");
            try
            {
                if (files == null || files.Count == 0)
                {
                    await ShowOperationError($"No files available for export");
                    return;
                }

                // select destination path
                BusyStatusMsg = "Waiting for user input";
                // The paused icon marks the wait for the folder dialog; it switches back to
                // loading once a folder is chosen.
                BusyOperationIcon = OperationIcons.Paused;
                string? destPath = await PlatformServices.FolderPickerAsync(new()
                {
                    Title = "Export service files...",
                });

                if (string.IsNullOrWhiteSpace(destPath))
                {
                    return;
                }

                BusyOperationIcon = OperationIcons.Loading;
                BusyStatusMsg = "Extracting files...";

                await using FileStream fsSrc = new(Filepath!, FileMode.Open, FileAccess.Read, FileShare.Read);

                // The trailing separator keeps a sibling such as C:\outside from passing the
                // prefix check for C:\out.
                string destRoot = Path.GetFullPath(destPath + Path.DirectorySeparatorChar);
                foreach (var file in files)
                {
                    string dstFile = EnvironmentEx.FixDirectorySeparator(Path.Combine(destPath, file.Filename));
                    // Names that resolve outside the folder, such as ../x, abort the whole export;
                    // files written before that point stay on disk.
                    if (!Path.GetFullPath(dstFile).StartsWith(destRoot, StringComparison.Ordinal))
                    {
                        throw new Exception($"Could not export file '{file.Filename}', the file name points outside the destination folder.");
                    }
                    // Filenames with directory parts get their subfolders created under the chosen
                    // folder.
                    if (!Directory.Exists(Path.GetDirectoryName(dstFile)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(dstFile)!);
                    }

                    PackedHologramHeader.EmbeddedFileInfo? fileInfo = HologramHeader?.EmbeddedFiles?.TryGetOrDefault(file.Hash, default) ?? null;
                    // A missing entry stops the loop with an error, leaving earlier exported files
                    // in place.
                    if (fileInfo == null)
                    {
                        await ShowOperationError($"File not found! ({file.Filename})");
                        return;
                    }

                    await using (FileStream fsDst = new(dstFile, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        // fsSrc is reused across iterations, so the position is reset for every
                        // entry rather than continuing from the previous read.
                        fsSrc.Position = EmbeddedFileStartOffset + fileInfo.Value.Offset;

                        await using (DeflateStream decompressionStream = new(fsSrc, CompressionMode.Decompress, true))
                        {
                            await decompressionStream.CopyToAsync(fsDst);
                        }
                    }

                    // check
                    if (new System.IO.FileInfo(dstFile).Length != fileInfo.Value.OriginalSize)
                    {
                        // After writing, the output length is compared with the entry's
                        // OriginalSize, and a mismatch fails the export with this message.
                        throw new Exception($"Could not export file '{file.Filename}', exported file size does not match expected.");
                    }
                }


                // Reached only when every file was written and passed the size check.
                await ShowOperationSuccess($"Files have been exported successfully!");
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception");
                await ShowOperationError(ex.Message);
            }
            finally
            {
                await EndOperation();
            }
        }
    }
}
