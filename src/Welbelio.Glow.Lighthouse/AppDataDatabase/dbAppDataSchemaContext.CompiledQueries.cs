/*
 * Holds one compiled async query per entity type; each TModel gets its own nested static class and
 * so its own Getter field.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Welbelio.Glow.Lighthouse.AppDataDatabase
{
    public abstract partial class dbAppDataSchemaContext : DbContext
    {
        private static class _efCompiled_Functions<TModel> where TModel : class, IHasInt64Id
        {
            /// <summary>
            /// Finds the entity by its long Id, and yields null when no entity has that id.
            /// </summary>
            public static readonly Func<dbAppDataSchemaContext, long, Task<TModel?>> Getter =
                EF.CompileAsyncQuery((dbAppDataSchemaContext db, long id) => db.Set<TModel>().FirstOrDefault(e => e.Id == id));
        }
    }

}
