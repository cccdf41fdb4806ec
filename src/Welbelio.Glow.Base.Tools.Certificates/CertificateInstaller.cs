/*
 * Installs a certificate in two steps. First the full certificate, with its private key, goes into
 * the current user's personal store. Then only its public part goes into the current user's
 * trusted root store. A failure in either step is reported through the OnError callback, whose
 * answer decides whether to carry on. The method returns false only when the callback asks to
 * stop.
 */
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;

namespace Welbelio.Glow.Base.Tools.Certificates;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class CertificateInstaller
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static async Task<bool> InstallCertificate(X509Certificate2 certificate, Func<string, Task<bool>> OnError)
    {
        // Round-tripping through PFX gives a new instance whose key is persisted and exportable.
        // This lets the stored certificate keep its private key beyond this process.
        var pfxData = certificate.Export(X509ContentType.Pfx, "");
        using var cert = new X509Certificate2(pfxData,
                                              "",
                                              X509KeyStorageFlags.Exportable
                                              | X509KeyStorageFlags.PersistKeySet);
        // Wipes the exported bytes, which include the private key, now that they have been loaded
        // into cert.
        Array.Clear(pfxData, 0, pfxData.Length);

        if (EnvironmentEx.IsRunningOnWindows)
            cert.FriendlyName = certificate.FriendlyName;

        try
        {
            using (var certStore = new X509Store(StoreName.My, StoreLocation.CurrentUser, OpenFlags.ReadWrite))
            {
                try
                {
                    certStore.Add(cert);
                }
                catch
                {
                }
                finally
                {
                    certStore.Close();
                }
            }
        }
        catch (Exception ex)
        {
            // If OnError returns false, the method stops before the root-store step. Returning
            // true moves on to it.
            if (!await OnError.Invoke("Certificate import to CurrentUser/My store failed" + Environment.NewLine
                                      + "(" + ex.Message + ")"))
                return false;
        }

        try
        {
            // Exporting as Cert keeps only the public certificate, so the root store never
            // receives the private key.
            using (var certificateRoot = new X509Certificate2(cert.Export(X509ContentType.Cert)))
            {
                if (EnvironmentEx.IsRunningOnWindows)
                    certificateRoot.FriendlyName = cert.FriendlyName;

                using (var certStore = new X509Store(StoreName.Root,
                                                     StoreLocation.CurrentUser,
                                                     OpenFlags.ReadWrite))
                {
                    try
                    {
                        certStore.Add(certificateRoot);
                    }
                    finally
                    {
                        certStore.Close();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Same choice as after the first step. Carrying on from here leads straight to
            // returning true.
            if (!await OnError.Invoke("Certificate import to CurrentUser/Root store failed" + Environment.NewLine
                                      + "(" + ex.Message + ")"))
                return false;
        }

        return true;
    }
}
