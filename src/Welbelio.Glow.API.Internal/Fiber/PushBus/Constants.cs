using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.PushBus
{
  /// <summary>
  /// Public for client visibility but hidden from users.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)] // needs to be public for client visibility (not allowed to reference project), but hide from users
  public static class Constants
  {
    /// <summary>
    /// Lower-casing applies to ".PushBus" alone, not to BaseName.
    /// </summary>
    public static readonly string ExchangeName = Common.Constants.BaseName + ".PushBus".ToLowerInvariant();
  }
}
