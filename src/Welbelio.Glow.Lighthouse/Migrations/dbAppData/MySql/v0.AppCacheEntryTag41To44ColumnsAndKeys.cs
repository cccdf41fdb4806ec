#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using EntryTagColumns = EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Tables 41 to 44 differ only in the numeric suffix. MySQL requires foreign key names
            /// to be unique within a database, so each suffix must stay paired with its own entry
            /// and tag tables.
            /// </summary>
            internal void BuildEntryTagTable41(CreateTableBuilder<EntryTagColumns> table)
            {
                // The composite key lets each entry-tag pair appear only once, so inserting the
                // same pair again fails. Because the entry id leads the key, lookups by entry
                // alone can use this index.
                table.PrimaryKey("PK_AppCacheEntryTag41", x => new { x.CacheEntryId, x.CacheTagId });
                // Deleting a row from AppCacheEntries41 removes its links here, so no link
                // outlives its entry. AppCacheEntries41 must already exist when this table is
                // created.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag41_AppCacheEntries41_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Removing a tag also drops its links. An entry left with no tags keeps its own
                // row.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag41_AppCacheTags41_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal EntryTagColumns CreateEntryTagColumns(ColumnsBuilder table)
            {
                // Both key columns are non-null, so every link needs both ids. Their type must
                // stay compatible with the referenced Id columns, or MySQL rejects the foreign
                // keys.
                return new EntryTagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            internal void BuildEntryTagTable42(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag42", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag42_AppCacheEntries42_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag42_AppCacheTags42_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal EntryTagColumns CreateEntryTagColumns2(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            internal void BuildEntryTagTable43(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag43", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag43_AppCacheEntries43_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries43",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag43_AppCacheTags43_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags43",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal EntryTagColumns CreateEntryTagColumns3(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            internal void BuildEntryTagTable44(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag44", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag44_AppCacheEntries44_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag44_AppCacheTags44_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
