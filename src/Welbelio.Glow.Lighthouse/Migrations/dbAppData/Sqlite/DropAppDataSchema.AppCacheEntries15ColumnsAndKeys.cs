/*
 * Describes, for the DropAppDataSchema migration, the SQLite columns and keys of the
 * AppCacheEntries15 table. BuildColumns20 packs sixteen column builders into one tuple object.
 * AddCacheEntryKeys receives a create-table builder typed on that tuple and picks key columns
 * through the tuple's members, so the two methods must agree on the tuple shape.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using CacheEntryColumns = global::OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>;

    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Arguments map to the tuple by position, so reordering these calls changes which
            /// member each column lands in. DateTime values use the TEXT store type, and the length
            /// caps are 16384 for the first string and 16777216 for the other string and the blob.
            /// </summary>
            internal CacheEntryColumns BuildColumns20(ColumnsBuilder table)
            {
                // The first column carries the Sqlite:Autoincrement annotation, which SQLite
                // honours only on an INTEGER primary key.
                return new CacheEntryColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<System.DateTime>(type: "TEXT", nullable: false),
                    table.Column<System.DateTime>(type: "TEXT", nullable: false));
            }

            internal void AddCacheEntryKeys(CreateTableBuilder<CacheEntryColumns> table)
            {
                // Id and CacheId are members of the tuple built above, not separate column names.
                table.PrimaryKey("PK_AppCacheEntries15", x => x.Id);
                // With Cascade, deleting a row in AppCaches15 also deletes every entry whose
                // CacheId points to its Id.
                table.ForeignKey(
                    name: "FK_AppCacheEntries15_AppCaches15_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches15",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
