using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;

namespace Welbelio.Tools;

/// <summary>
/// Certificate store helpers.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class Certificates
{
	/// <summary>The trusted root and intermediate certificates of the current user and the machine.</summary>
	public static X509Certificate2Collection CollectCertificates()
	{
		var col = new X509Certificate2Collection();
		foreach (var location in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
		{
			foreach (var name in new[] { StoreName.Root, StoreName.CertificateAuthority })
			{
				try
				{
					using var store = new X509Store(name, location);
					store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
					col.AddRange(store.Certificates);
				}
				catch { }
			}
		}
		return col;
	}
}
