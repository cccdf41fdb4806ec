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

namespace Welbelio.Glow.Lighthouse.LoggingDatabase
{
	/// <summary>
	/// A strings row keyed by a 32-bit id.
	/// </summary>
	public interface IStringsEntry32 : IStringsEntry
	{
		public int Id { get; set; }
	}

	/// <summary>
	/// A strings row keyed by a 64-bit id.
	/// </summary>
	public interface IStringsEntry64 : IStringsEntry
	{
		public long Id { get; set; }
	}
}
