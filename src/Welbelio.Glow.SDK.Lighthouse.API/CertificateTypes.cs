/*
 * Lists certificate kinds; None is value 0, which an unset value holds.
 */
using Welbelio.Glow.SDK.Lighthouse.API;

namespace Welbelio.Glow.SDK.Lighthouse.API
{
    public enum CertificateTypes
    {
        None,
        X509
    }
}
