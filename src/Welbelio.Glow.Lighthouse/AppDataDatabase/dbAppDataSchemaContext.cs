using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase;

public abstract partial class dbAppDataSchemaContext : DbContext
{
}
