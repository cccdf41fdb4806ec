using LiteDB;

using Welbelio.Glow.Blaze;

using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Login;

/// <summary>
/// The login screen's list of connection profiles, kept in the "Connections" collection of the
/// local database (DB), and the import of profiles into the directory being shown.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class MainViewModel : ViewModelBase
{
    public List<ConnectionDescriptor> Connections { get; } = [];

    /// <summary>
    /// The directory being shown; imported profiles go under it. Null stands for the root "/".
    /// </summary>
    public string? Directory { get; private set; }

    public MainViewModel(IBusyPage BusyPage, IChannel Channel)
        : base(BusyPage, Channel)
    {
    }

    public void SetDirectory(string? directory)
    {
        Directory = directory;
    }

    public async Task LoadAsync()
    {
        var connections = await ReadConnectionsAsync().ConfigureAwait(false);

        Connections.Clear();
        if (connections != null)
            Connections.AddRange(connections);
    }

    /// <summary>
    /// All stored profiles and directories, in OrderIndex order.
    /// </summary>
    public static Task<List<ConnectionDescriptor>?> ReadConnectionsAsync()
    {
        return Task.Run(() =>
        {
            using (var db = DB.OpenDB())
            {
                var col = db.GetCollection<ConnectionDescriptor>(ConnectionDescriptorTools.dbCollectionName);
                return col.FindAll()?.OrderBy(c => c.OrderIndex).ToList();
            }
        });
    }

    /// <summary>
    /// Stores the given profiles as new entries under the current directory (an exported profile's
    /// directory is relative to the exported root, e.g. "/" or "/Team"). Each gets its own
    /// notification token. An entry whose name already exists in its target directory is skipped.
    /// The list is reloaded afterwards.
    /// </summary>
    public async Task ImportConnections(IEnumerable<ConnectionDescriptor> connections)
    {
        if (connections == null)
            return;

        string root = (Directory ?? "/").TrimEnd('/');

        await Task.Run(() =>
        {
            using (var db = DB.OpenDB())
            {
                var col = db.GetCollection<ConnectionDescriptor>(ConnectionDescriptorTools.dbCollectionName);

                foreach (var desc in connections)
                {
                    if (desc == null)
                        continue;

                    string relative = desc.Directory ?? "/";
                    if (!relative.StartsWith('/'))
                        relative = "/" + relative;
                    desc.Directory = root.Length == 0 ? relative : (relative == "/" ? root : root + relative);

                    if (col.Exists(x => x.IsDirectory == desc.IsDirectory && x.Directory == desc.Directory && x.Name == desc.Name))
                        continue;

                    desc.Id = 0;
                    desc.NotificationChannelToken = Guid.CreateVersion7();
                    desc.LastUpdated = DateTime.UtcNow;

                    var id = col.Insert(desc);
                    if (id == 0)
                        throw new Exception("Could not add document to database");
                }
            }
        }).ConfigureAwait(false);

        await LoadAsync().ConfigureAwait(false);
    }
}
