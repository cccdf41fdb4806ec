/*
 * Hands out a data protector for a given purpose string.
 */
namespace Welbelio.Glow.SDK.Firefly;

public interface IFireflyDataProtectionProvider
{
    IFireflyDataProtector CreateProtector(string purpose);
}
