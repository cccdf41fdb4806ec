/*
 * Joins an exchange base and a service name with a hyphen, so "base" and "svc" give "base-svc".
 */
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class NameConstructor
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public static string Build(string EntityExchangeBase, string ServiceName)
  {
    // A null part renders as empty, so Build(null, "svc") returns "-svc".
    return $"{EntityExchangeBase}-{ServiceName}";
  }
}
