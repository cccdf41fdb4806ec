namespace Welbelio.Glow.Lighthouse.LoggingDatabase
{
	/// <summary>
	/// Each row holds a string together with two 64-bit hash values.
	/// </summary>
	public interface IStringsEntry
	{
		public long Hashcode1 { get; set; }
		public long Hashcode2 { get; set; }
		public string String { get; set; }
	}
}
