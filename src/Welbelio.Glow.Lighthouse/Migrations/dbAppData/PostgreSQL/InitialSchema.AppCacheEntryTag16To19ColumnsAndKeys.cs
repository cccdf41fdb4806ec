/*
 * Defines the schema for four numbered entry–tag link tables (AppCacheEntryTag16 to
 * AppCacheEntryTag19) as helper methods on a nested class of the InitialSchema migration. The
 * Define methods return the column set for one table, and the Build methods add that table's keys.
 * Their signatures match the columns and constraints delegates that MigrationBuilder.CreateTable
 * expects. Each Build method uses the same EntryTagColumns alias, so its lambdas can reach the
 * CacheEntryId and CacheTagId columns by property name.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using EntryTagColumns = global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds a composite primary key and two cascading foreign keys to AppCacheEntryTag16,
            /// pointing at the tables with the same suffix, AppCacheEntries16 and AppCacheTags16.
            /// </summary>
            internal void BuildEntryTagTable16(CreateTableBuilder<EntryTagColumns> table)
            {
                // Keying on both columns together lets one entry carry many tags and one tag sit
                // on many entries, but any single entry–tag pair can be stored only once.
                table.PrimaryKey("PK_AppCacheEntryTag16", x => new { x.CacheEntryId, x.CacheTagId });
                // With cascade delete, removing the entry with Id 5 from AppCacheEntries16 also
                // removes every AppCacheEntryTag16 row whose CacheEntryId is 5.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag16_AppCacheEntries16_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // This cascade covers the tag side in the same way, so deleting a tag drops all
                // its links without touching the entries.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag16_AppCacheTags16_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// No name argument is passed, so EF Core takes each column name from the matching
            /// property of EntryTagColumns.
            /// </summary>
            internal EntryTagColumns DefineEntryTagColumns16(ColumnsBuilder table)
            {
                // Both ids are required bigint columns, which is the PostgreSQL type for a C#
                // long.
                return new EntryTagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Same key layout as table 16, aimed at the tables with suffix 17.
            /// </summary>
            internal void BuildEntryTagTable17(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag17", x => new { x.CacheEntryId, x.CacheTagId });
                // Deleting a row from AppCacheEntries17 removes its link rows here.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag17_AppCacheEntries17_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries17",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a row from AppCacheTags17 removes its link rows here.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag17_AppCacheTags17_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags17",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal EntryTagColumns DefineEntryTagColumns17(ColumnsBuilder table)
            {
                // Same two non-nullable bigint columns as the other tables.
                return new EntryTagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            internal void BuildEntryTagTable18(CreateTableBuilder<EntryTagColumns> table)
            {
                // The composite key again blocks duplicate entry–tag pairs in table 18.
                table.PrimaryKey("PK_AppCacheEntryTag18", x => new { x.CacheEntryId, x.CacheTagId });
                // Cascades from AppCacheEntries18.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag18_AppCacheEntries18_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries18",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Cascades from AppCacheTags18.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag18_AppCacheTags18_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags18",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal EntryTagColumns DefineEntryTagColumns18(ColumnsBuilder table)
            {
                // Identical column shape, so the table 18 constraint lambdas resolve the same
                // properties.
                return new EntryTagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            internal void BuildEntryTagTable19(CreateTableBuilder<EntryTagColumns> table)
            {
                // The key and both cascading foreign keys follow the same pattern, using suffix
                // 19.
                table.PrimaryKey("PK_AppCacheEntryTag19", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag19_AppCacheEntries19_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries19",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // The constraint name carries the table, principal table and column, which keeps
                // it unique across the four numbered sets.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag19_AppCacheTags19_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags19",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
