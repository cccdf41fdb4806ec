using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public abstract partial class dbAppDataSchemaContext : DbContext
{
	/// <summary>
	/// Each provider subclass names the provider it uses here.
	/// </summary>
	public abstract string ProviderName { get; }

	/// <summary>
	/// Private field, default null until the partial class sets it.
	/// </summary>
	string ConnectionString;
}
