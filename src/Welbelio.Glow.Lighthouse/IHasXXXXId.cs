/*
 * Three interfaces, each exposing a read-only Id typed as int, long or Guid.
 */
using System;

namespace Welbelio.Glow.Lighthouse
{
	public interface IHasInt32Id
	{
		int Id { get; }
	}

	public interface IHasInt64Id
	{
		long Id { get; }
	}

	public interface IHasGUIDId
	{
		Guid Id { get; }
	}
}
