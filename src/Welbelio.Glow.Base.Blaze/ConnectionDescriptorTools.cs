/*
 * Converts connection descriptors to and from portable JSON or MessagePack payloads, and loads
 * saved descriptors from a local LiteDB file. The private exportData and importData methods map
 * between ConnectionDescriptor and the keyed ExportedConnection transfer type. The public export
 * and import methods wrap that mapping with serialization, either for one connection or for an
 * ExportedConnections list. CanImport and IsValidConnection test a payload by trying both formats
 * and treating any exception as failure. ReadDescriptors opens the database file on each call and
 * returns its entries in a set order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MessagePack;

namespace Welbelio.Glow.Base.Blaze;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class ConnectionDescriptorTools
{
	/// <summary>
	/// Transfer form of one descriptor; the Key numbers fix the MessagePack field positions, so
	/// reordering or reusing a key breaks payloads written earlier.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public class ExportedConnection
	{
		[Key(0)]
		public string Name { get; set; }
		[Key(1)]
		public string Description { get; set; }
        [Key(2)]
		public string Hostname { get; set; }
		[Key(3)]
		public int? Port { get; set; }
		[Key(4)]
		public string Username { get; set; }
		[Key(5)]
		public bool UseAuthAgent { get; set; }
		[Key(6)]
		public string qSpace { get; set; }
		[Key(7)]
		public byte[] ServerPublicKey { get; set; }
		[Key(8)]
		public bool UseSSL { get; set; }
		[Key(9)]
		public bool IsDirectory { get; set; }
		[Key(10)]
        public string Directory { get; set; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public class ExportedConnections
	{
		[Key(0)]
        public List<ExportedConnection> Connections { get; set; }
	}

	/// <summary>
	/// Port 15000 is written as null and importData turns null back into 15000, so that port
	/// round-trips without being stored. The server key is stored as base64 text on the descriptor
	/// and as raw bytes here.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	private static ExportedConnection exportData(this ConnectionDescriptor desc, string? dirRoot, bool resetDir = true)
	{
		// Directory is rewritten relative to dirRoot unless resetDir is set. For example, with
		// dirRoot "/work/", resetDir false and Directory "/work/a/b", the prefix is "/work/" and
		// the result is "/a/b". A directory outside the root, or a null one, becomes "/". A null
		// dirRoot gives the prefix "/".
		return new ExportedConnection()
		{
			Name = desc.Name,
			Description = desc.Description,
			Hostname = desc.Hostname,
			Port = desc.Port == 15000 ? null : desc.Port,
			Username = desc.Username,
			UseAuthAgent = desc.UseAuthAgent,
			qSpace = desc.qSpace,
			ServerPublicKey = desc.ServerPublicKey == null ? null : Convert.FromBase64String(desc.ServerPublicKey),
			UseSSL = desc.UseSSL,
			IsDirectory = desc.IsDirectory,
			Directory = (resetDir || (!(desc.Directory ?? "/").StartsWith(dirRoot?.TrimEnd('/') + "/")) ? "/": "/" + ((desc.Directory ?? "/").Substring((dirRoot?.TrimEnd('/') + "/")?.Length ?? 0)))
		};
	}

	/// <summary>
	/// Passes a null root with resetDir left true, so the exported Directory is always "/".
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static byte[] Export(this ConnectionDescriptor desc)
		=> desc.exportData(null).ToJSON2();
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static byte[] ExportMsgPack(this ConnectionDescriptor desc)
		=> desc.exportData(null).ToMsgPack(true);

	/// <summary>
	/// Each imported descriptor gets a fresh notification token and notifications switched on, so
	/// two imports of the same payload never share a token.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	private static ConnectionDescriptor importData(ExportedConnection e)
		=> new()
		{
			Name = e.Name,
			Description = e.Description,
			Hostname = e.Hostname,
			Port = e.Port ?? 15000,
			Username = e.Username,
			UseAuthAgent = e.UseAuthAgent,
			qSpace = e.qSpace,
			ServerPublicKey = e.ServerPublicKey == null ? null : Convert.ToBase64String(e.ServerPublicKey),
			UseSSL = e.UseSSL,
			IsDirectory = e.IsDirectory,
			Directory = e.Directory,
			NotificationChannelToken = Guid.CreateVersion7(),
			NotificationMode = ConnectionDescriptor.NotificationModes.Enabled
		};

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static ConnectionDescriptor? Import(byte[]? data)
	{
		// Null input gives null without parsing; malformed JSON is not caught here.
		var exp = data?.FromJSON<ExportedConnection>();
		return exp == null ? null : importData(exp);
	}

	/// <summary>
	/// Returns null for null input. A payload that fails to parse is not caught here.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static ConnectionDescriptor? ImportMsgPack(byte[]? data)
	{
		var exp = data?.FromMsgPack<ExportedConnection>(true);
		return exp == null ? null : importData(exp);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static bool CanImport(byte[]? data)
	{
		ExportedConnection? exp;
		try
		{
			exp = data?.FromJSON<ExportedConnection>();
			// A payload counts as importable only when it parses and has a Name, tried as JSON
			// first, then as MessagePack.
			if (exp?.Name != null) return true;
		}
		catch {}
		try
		{
			exp = data?.FromMsgPack<ExportedConnection>(true);
			if (exp?.Name != null) return true;
		}
		catch {}
		return false;
	}

	/// <summary>
	/// Entries keep the order of items, and every entry's directory is rebased against the same
	/// rootDir.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static byte[] ExportConnections(IEnumerable<ConnectionDescriptor> items, string? rootDir, bool resetDir = true)
		=> new ExportedConnections
		{
			Connections = items.Select(c => c.exportData(rootDir, resetDir)).ToList()
		}.ToJSON2();

	/// <summary>
	/// Reads JSON only. It returns null when the payload or its Connections list is null, and an
	/// empty list when the list is empty.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static List<ConnectionDescriptor>? ImportConnections(byte[]? data)
	{
		var exp = data?.FromJSON<ExportedConnections>();
		return (exp?.Connections == null) ? null : (exp.Connections.Select(c => importData(c)).ToList());
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static bool IsValidConnection(byte[]? data)
	{
		ExportedConnections? exp = null;
		try
		{
			// exp is still null here, so JSON is always tried first, then MessagePack only if JSON
			// gave no list.
			if (exp?.Connections == null)
			{
				try { exp = data?.FromJSON<ExportedConnections>(); }
				catch {}
			}
			if (exp?.Connections == null)
			{
				try { exp = data?.FromMsgPack<ExportedConnections>(true); }
				catch {}
			}

			if (exp?.Connections == null) return false;
			// A package counts as valid only if it holds at least one entry and every entry
			// converts without throwing.
			return exp.Connections.Select(c => importData(c)).ToList().Count > 0;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Name of the LiteDB collection that ReadDescriptors reads.
	/// </summary>
	public const string dbCollectionName = $"Connections";

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static async Task<List<ConnectionDescriptor>?> ReadDescriptors()
	{
		// The delay makes the rest run after the caller gets control back, since the database read
		// below is synchronous.
		await Task.Delay(1).ConfigureAwait(false);
		try
		{
			var l = new List<ConnectionDescriptor>();
			// Fixed per-user location of the database under the application data folder.
			var path = EnvironmentEx.PathCombineSafe(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), $"Welbelio", $"Glow", $"Blaze", $"UserData.db");
			// The database is opened and disposed within this call, so no handle stays open
			// between reads.
			using(var db = new LiteDB.LiteDatabase(path))
			{
				var col = db.GetCollection<ConnectionDescriptor>(dbCollectionName);
				var allDescs = await FindAllAsync(col).ConfigureAwait(false);
				if (allDescs != null)
				{
					// Entries are returned sorted by OrderIndex, not in storage order.
					foreach (var desc in allDescs.OrderBy(i => i.OrderIndex))
					{
						l.Add(desc);
					}
				}
			}
			return l;
		}
		catch
		{
			// Any failure, including a file that cannot be opened, gives null, which callers can
			// tell apart from an empty list.
			return null;
		}
	}

	/// <summary>
	/// Wraps the synchronous FindAll in a completed task. A null collection gives a null result
	/// rather than an exception.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	private static Task<IEnumerable<T>?> FindAllAsync<T>(LiteDB.ILiteCollection<T>? col)
		=> Task.FromResult(col?.FindAll());
}
