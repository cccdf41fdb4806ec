using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.LoggingBus
{
  /// <summary>
  /// Public for client visibility but hidden from users.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)] // needs to be public for client visibility (not allowed to reference project), but hide from users
  public static class Constants
  {
    /// <summary>
    /// Only the ".LoggingBus" suffix is lower-cased; BaseName is used unchanged.
    /// </summary>
    public static readonly string ExchangeName = Common.Constants.BaseName + ".LoggingBus".ToLowerInvariant();
  }
}
