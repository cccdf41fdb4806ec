/*
 * Builds the PostgreSQL schema pieces for the cache entry–tag join tables numbered 35 to 38 in the
 * initial migration. Each CreateEntryTagColumnsN returns two non-nullable bigint columns wrapped
 * in an EntryTagKey, and each AddEntryTagKeysN takes a CreateTableBuilder of that same EntryTagKey
 * type and adds the composite primary key and two cascading foreign keys. The signatures match the
 * columns factory and constraints callback of EF Core's MigrationBuilder.CreateTable, so a column
 * method and a key method with the same suffix describe one table. The suffix is offset from the
 * table number: suffix 1 maps to the tables ending in 35, and suffix 4 maps to 38.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {

        private sealed partial class ColumnDefinitions
        {

            /// <summary>
            /// Constrains AppCacheEntryTag35 so that each row links one AppCacheEntries35 row to
            /// one AppCacheTags35 row; the lambdas read CacheEntryId and CacheTagId off the
            /// EntryTagKey returned by the matching column method.
            /// </summary>
            internal void AddEntryTagKeys1(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // The composite key over both columns lets a given entry–tag pair appear only
                // once, so inserting the same pair twice fails, while one entry can still carry
                // many tags and one tag many entries.
                table.PrimaryKey("PK_AppCacheEntryTag35", x => new
                {
                    x.CacheEntryId,
                    x.CacheTagId
                });
                // Cascade delete means removing an AppCacheEntries35 row also removes its join
                // rows, so no tag link is left pointing at a missing entry.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag35_AppCacheEntries35_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries35",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // PostgreSQL needs AppCacheTags35 to exist before this constraint is created, so
                // the migration must create the tag and entry tables before this join table;
                // deleting a tag cascades to its join rows.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag35_AppCacheTags35_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags35",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Both columns are bigint and non-nullable, matching the long CLR type; as foreign key
            /// columns their type must be compatible with the Id columns of the principal tables
            /// they reference.
            /// </summary>
            internal EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> CreateEntryTagColumns1(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // The wrapper only groups the two column builders so the key methods can refer to
                // them through typed properties instead of column name strings.
                return new global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<long>(type: "bigint", nullable: false), table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Same key layout as AddEntryTagKeys1, applied to AppCacheEntryTag36 and its principal
            /// tables AppCacheEntries36 and AppCacheTags36.
            /// </summary>
            internal void AddEntryTagKeys2(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // Composite key: at most one row per entry–tag pair in AppCacheEntryTag36.
                table.PrimaryKey("PK_AppCacheEntryTag36", x => new
                {
                    x.CacheEntryId,
                    x.CacheTagId
                });
                // Deleting an AppCacheEntries36 row cascades to its join rows.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag36_AppCacheEntries36_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting an AppCacheTags36 row cascades to its join rows; the tags table must
                // exist before this constraint is created.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag36_AppCacheTags36_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Produces the two non-nullable bigint columns for AppCacheEntryTag36, with the same
            /// types as CreateEntryTagColumns1.
            /// </summary>
            internal EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> CreateEntryTagColumns2(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // Column names come from the EntryTagKey properties that receive these builders,
                // not from this call.
                return new global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<long>(type: "bigint", nullable: false), table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Keys for AppCacheEntryTag37, with suffix 3 mapping to table number 37.
            /// </summary>
            internal void AddEntryTagKeys3(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // Composite key: at most one row per entry–tag pair in AppCacheEntryTag37.
                table.PrimaryKey("PK_AppCacheEntryTag37", x => new
                {
                    x.CacheEntryId,
                    x.CacheTagId
                });
                // Deleting an AppCacheEntries37 row cascades to its join rows.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag37_AppCacheEntries37_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting an AppCacheTags37 row cascades to its join rows.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag37_AppCacheTags37_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Produces the two non-nullable bigint columns for AppCacheEntryTag37.
            /// </summary>
            internal EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> CreateEntryTagColumns3(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // Both columns reject nulls, which a primary key column needs in any case.
                return new global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<long>(type: "bigint", nullable: false), table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Keys for AppCacheEntryTag38, the last table in this range, with suffix 4 mapping to
            /// 38.
            /// </summary>
            internal void AddEntryTagKeys4(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // Composite key: at most one row per entry–tag pair in AppCacheEntryTag38.
                table.PrimaryKey("PK_AppCacheEntryTag38", x => new
                {
                    x.CacheEntryId,
                    x.CacheTagId
                });
                // Deleting an AppCacheEntries38 row cascades to its join rows.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag38_AppCacheEntries38_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries38",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting an AppCacheTags38 row cascades to its join rows; the constraint names
                // embed the table number, so they stay distinct from those of tables 35 to 37.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag38_AppCacheTags38_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags38",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
