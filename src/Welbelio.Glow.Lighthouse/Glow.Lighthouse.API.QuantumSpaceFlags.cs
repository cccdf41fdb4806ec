/*
 * Flags enum backed by long whose only defined value is None, equal to zero.
 */
using System.ComponentModel.DataAnnotations;

namespace Welbelio.Glow.Lighthouse
{
	[System.Flags]
	public enum QuantumSpaceFlags : long
	{
		None = 0
	}
}
