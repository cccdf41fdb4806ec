/*
 * Interface for rows that carry a settable long RowVersion.
 */
namespace Welbelio.Glow.Lighthouse
{
	public interface IVersionedRow
	{
		long RowVersion { get; set; }
	}
}
