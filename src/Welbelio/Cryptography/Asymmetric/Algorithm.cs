using System.ComponentModel;

namespace Welbelio.Cryptography.Asymmetric;

/// <summary>
/// Asymmetric key kind; Tools.GetAsymmetricAlgorithm reads it from the first byte of a key blob.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public enum Algorithm : byte
{
	None = 0,
	RSA = 1,
	ECDSA = 2,
}
