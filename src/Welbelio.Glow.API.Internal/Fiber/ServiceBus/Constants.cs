using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.ServiceBus
{
  /// <summary>
  /// Public for client visibility but hidden from users, as with the other bus constants.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)] // needs to be public for client visibility (not allowed to reference project), but hide from users
  public static class Constants
  {
    /// <summary>
    /// Only the suffix literal is lower-cased; BaseName is appended as it stands, so its casing
    /// carries into the exchange name.
    /// </summary>
    public static readonly string ExchangeName = Common.Constants.BaseName + ".ServiceBus".ToLowerInvariant();
  }
}
