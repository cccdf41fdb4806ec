/*
 * Keeps runtime settings as a thread-safe in-memory map of string keys to nullable string values,
 * persisted as a flat JSON object at a path supplied through SetFile. SetFile must be called
 * before LoadFromFile or Save, since both use that path. Arrays are flattened into indexed keys
 * such as "WebUI:AllowedIPs:0", "WebUI:AllowedIPs:1". LoadFromFile replaces the whole map, while
 * Save serialises a dictionary copy under a lock on the instance.
 */
using Welbelio.VFSharp;
using System.Collections;
using static Welbelio.DebugEx;

namespace Welbelio.Glow.Lighthouse
{
	internal sealed class RuntimeConfigs
	{
		public const string Key_WebUI_IsEnabled = "WebUI:IsEnabled";
		public const string Key_WebUI_SystemCertificateName = "WebUI:SystemCertificateName";
		public const string Key_WebUI_HttpPort = "WebUI:HttpPort";
		public const string Key_WebUI_HttpsPort = "WebUI:HttpsPort";
		public const string Key_WebUI_AllowedIPs = "WebUI:AllowedIPs";
		public const string Key_WebUI_RedirectToHTTPS = "WebUI:RedirectToHTTPS";
		public const string Key_Security_AcceptOnlyLocalhost = "Security:AcceptOnlyLocalhostPrism";

		private readonly DictionaryTS<string, string?> KeyValues = new DictionaryTS<string, string?>();

		private string filepath = null!;

		// ------
		public IEnumerable<KeyValuePair<string, string?>> GetConfigs()
		{
			// ToArray returns a snapshot, so callers can enumerate while other threads keep
			// setting values.
			return KeyValues.ToArray();
		}
		// ------
		public void Set(string key, string value)
		{
			KeyValues[key] = value;
		}
		public void Set(string key, int value)
		{
			KeyValues[key] = value.ToString();
		}
		public void Set(string key, bool value)
		{
			KeyValues[key] = value.ToString();
		}
		// ------
		public void Set(string key, int[] values)
		{
			// Clears indices 0 to 999 first, so setting a shorter array leaves no stale trailing
			// entries. Example: ["a","b"] gives key:0="a" and key:1="b", and a null array just
			// clears.
			for (int i = 0; i < 1000; i++)
				KeyValues.Remove(key + ":" + i.ToString());

			if (values != null)
			{
				for (int i = 0; i < values.Length; i++)
					KeyValues[key + ":" + i.ToString()] = values[i].ToString();
			}
		}
		// ------
		public void Set(string key, string[] values)
		{
			for (int i = 0; i < 1000; i++)
				KeyValues.Remove(key + ":" + i.ToString());

			if (values != null)
			{
				for (int i = 0; i < values.Length; i++)
					KeyValues[key + ":" + i.ToString()] = values[i].ToString();
			}
		}
		// ------
		public void SetFile(string filepath)
		{
			this.filepath = filepath;
		}
		// ------
		public async Task LoadFromFile()
		{
			try
			{
				// The map is cleared before the existence check, so a missing file or a parse
				// error reported through Assert leaves it empty rather than keeping old values.
				KeyValues.Clear();

				if (!System.IO.File.Exists(filepath))
					return;

				string content = await File.ReadAllTextAsync(filepath);
				var dict = content.FromJSON<Dictionary<string, string>>(false);
				if (dict != null)
				{
					foreach (var kv in dict)
						KeyValues[kv.Key] = kv.Value;
				}
			}
			catch (Exception e)
			{
				Assert(e, "Could not load runtime configurations");
			}
		}
		// ------
		public void Save()
		{
			// Locks on the instance so two concurrent saves do not write the file at the same
			// time; LoadFromFile does not take this lock.
			lock (this)
			{
				try
				{
					var content = KeyValues.ToDictionaryEx().ToJSON(false, true);
					File.WriteAllText(filepath, content);
				}
				catch (Exception e)
				{
					Assert(e, "Could not save runtime configurations");
				}
			}
		}
	}
}
