using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.PingBus
{
  /// <summary>
  /// Public for client visibility but hidden from users.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)] // needs to be public for client visibility (not allowed to reference project), but hide from users
  public static class Constants
  {
    /// <summary>
    /// Only ".PingBus" is lower-cased; BaseName keeps its casing.
    /// </summary>
    public static readonly string ExchangeName = Common.Constants.BaseName + ".PingBus".ToLowerInvariant();
  }
}
