/*
 * Interface pairing a settable byte-array CompressedString with a read-only maximum length.
 */
namespace Welbelio.Glow.Lighthouse.LoggingDatabase
{
	public interface ICompressedStringsEntry
	{
		public int CompressedStringMaxLength { get; }

		public byte[] CompressedString { get; set; }
	}
}
