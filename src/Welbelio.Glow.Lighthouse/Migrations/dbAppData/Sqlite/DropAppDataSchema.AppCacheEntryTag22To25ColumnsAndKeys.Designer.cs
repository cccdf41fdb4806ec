using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using EntryTagColumns = EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureEntryTagKeys22(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag22", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag22_AppCacheEntries22_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries22",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag22_AppCacheTags22_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags22",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal EntryTagColumns BuildEntryTagColumns22(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }

            internal void ConfigureEntryTagKeys23(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag23", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag23_AppCacheEntries23_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag23_AppCacheTags23_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal EntryTagColumns BuildEntryTagColumns23(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }

            internal void ConfigureEntryTagKeys24(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag24", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag24_AppCacheEntries24_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries24",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag24_AppCacheTags24_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags24",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal EntryTagColumns BuildEntryTagColumns24(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }

            internal void ConfigureEntryTagKeys25(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag25", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag25_AppCacheEntries25_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag25_AppCacheTags25_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
