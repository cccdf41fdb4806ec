/*
 * Lists certificate types. X509 takes the implicit value 1.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.API.Internal.Lighthouse;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum CertificateTypes
	{
	None = 0,
	X509, 
	};
