/*
 * Turns byte arrays into protected form and back, and is also a provider.
 */
namespace Welbelio.Glow.SDK.Firefly;
public interface IFireflyDataProtector : IFireflyDataProtectionProvider
{
    byte[] Protect(byte[] plaintext);

    byte[] Unprotect(byte[] protectedData);
}
