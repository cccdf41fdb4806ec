using System.IO;
using System.Threading;
using Microsoft.AspNetCore.DataProtection;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

/// <summary>
/// A service's data protection (FireflyService.QuantumSpaceDataProtectionProvider and
/// ServiceDataProtectionProvider): ASP.NET Core data protection with its key ring kept as files in
/// keysDirectory and its application name as discriminator. Processes that open the same folder
/// under the same name protect and unprotect each other's data.
/// </summary>
internal sealed class DataProtectionProvider : IFireflyDataProtectionProvider
{
    private readonly IDataProtectionProvider provider;

    public DataProtectionProvider(string keysDirectory, string applicationName)
    {
        Directory.CreateDirectory(keysDirectory);
        provider = Microsoft.AspNetCore.DataProtection.DataProtectionProvider.Create(new DirectoryInfo(keysDirectory), b => b.SetApplicationName(applicationName));

        // The first key of the ring is made under a file lock, so services that start together
        // share one key instead of each writing its own.
        using var fileLock = lockFile(Path.Combine(keysDirectory, ".lock"));
        provider.CreateProtector(nameof(DataProtectionProvider)).Protect([]);
    }

    private static FileStream lockFile(string path)
    {
        for (int i = 0; ; i++)
        {
            try { return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None); }
            catch (IOException) when (i < 200) { Thread.Sleep(50); }
        }
    }

    public IFireflyDataProtector CreateProtector(string purpose) => new Protector(provider.CreateProtector(purpose));

    private sealed class Protector(IDataProtector protector) : IFireflyDataProtector
    {
        public IFireflyDataProtector CreateProtector(string purpose) => new Protector(protector.CreateProtector(purpose));
        public byte[] Protect(byte[] plaintext) => protector.Protect(plaintext);
        public byte[] Unprotect(byte[] protectedData) => protector.Unprotect(protectedData);
    }
}
