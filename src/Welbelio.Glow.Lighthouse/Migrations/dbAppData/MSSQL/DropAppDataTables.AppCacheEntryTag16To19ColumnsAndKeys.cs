/*
 * Defines the tables that link cache entries to cache tags for the numbered sets 16 through 19,
 * with a column step and a key step for each table. A Create…Columns method has the shape of EF
 * Core's CreateTable columns callback and returns an EntryTagKey holding two bigint column
 * builders. The matching Configure…Keys method has the shape of the constraints callback and reads
 * that object's CacheEntryId and CacheTagId properties. The alias below sets both type arguments
 * of EntryTagKey to AddColumnOperation builders, so the two callbacks share one type.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using EntryTagColumns = global::EntryTagKey<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// AppCacheEntries16 and AppCacheTags16 must be created earlier in the migration's
            /// operations, since SQL Server rejects a foreign key to a table that does not exist
            /// yet.
            /// </summary>
            internal void ConfigureTag16Keys(CreateTableBuilder<EntryTagColumns> table)
            {
                // The composite key lets each entry-tag pair appear only once. Because
                // CacheEntryId leads, lookups by entry can seek on the key, but lookups by tag
                // alone cannot.
                table.PrimaryKey("PK_AppCacheEntryTag16", x => new { x.CacheEntryId, x.CacheTagId });
                // Cascade makes deleting a row in AppCacheEntries16 also delete its link rows, so
                // no link is left pointing at a removed entry.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag16_AppCacheEntries16_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries16",
                    principalColumn: "Id",
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                // Deleting a tag likewise removes its links, so a link row goes away when either
                // side is deleted.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag16_AppCacheTags16_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags16",
                    principalColumn: "Id",
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            }

            /// <summary>
            /// Neither column gets a name argument, so EF Core names each one after the EntryTagKey
            /// property it ends up in. Which property each builder becomes depends on the order of
            /// EntryTagKey's constructor parameters.
            /// </summary>
            internal EntryTagColumns CreateTag16Columns(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Same layout as the set 16 keys, pointing at AppCacheEntries17 and AppCacheTags17. A
            /// change to one set's keys needs the same change in the other sets to keep them alike.
            /// </summary>
            internal void ConfigureTag17Keys(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag17", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag17_AppCacheEntries17_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries17",
                    principalColumn: "Id",
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag17_AppCacheTags17_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags17",
                    principalColumn: "Id",
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same two columns as set 16. They have no defaults, so every inserted link row must
            /// supply both ids.
            /// </summary>
            internal EntryTagColumns CreateTag17Columns(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Keys for set 18, built the same way and referencing AppCacheEntries18 and
            /// AppCacheTags18.
            /// </summary>
            internal void ConfigureTag18Keys(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag18", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag18_AppCacheEntries18_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries18",
                    principalColumn: "Id",
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag18_AppCacheTags18_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags18",
                    principalColumn: "Id",
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            }

            /// <summary>
            /// Column shape matches sets 16 and 17, so the set 18 key lambdas can rely on the same
            /// two properties.
            /// </summary>
            internal EntryTagColumns CreateTag18Columns(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Keys for set 19, referencing AppCacheEntries19 and AppCacheTags19 with the same
            /// cascade rules.
            /// </summary>
            internal void ConfigureTag19Keys(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag19", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag19_AppCacheEntries19_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries19",
                    principalColumn: "Id",
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                // Constraint names carry the set number and must be unique within the schema on
                // SQL Server, so a block copied for another set needs all three names changed.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag19_AppCacheTags19_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags19",
                    principalColumn: "Id",
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            }
        }
    }
}
