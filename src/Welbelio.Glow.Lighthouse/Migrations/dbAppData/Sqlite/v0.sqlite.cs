/*
 * Defines the sixteen columns and the keys of the SQLite table AppCacheEntries9 for an Entity
 * Framework Core migration. CreateColumns3 builds the column definitions into one typed set.
 * AddTableConstraints uses that same set type to add a primary key and a link to AppCaches9. The
 * shared AppCacheEntryColumns alias lets the constraint lambdas name columns from the set that
 * CreateColumns3 returns.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using AppCacheEntryColumns = global::OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>;

    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The constructor takes the columns by position, so reordering these arguments changes
            /// which column each property of the set refers to. Only the first column is marked to
            /// autoincrement.
            /// </summary>
            internal AppCacheEntryColumns CreateColumns3(ColumnsBuilder table)
            {
                // SQLite stores the long and int columns as INTEGER and the DateTime columns as
                // TEXT. The maxLength values stay in the model, since the declared SQLite types
                // carry no length.
                return new AppCacheEntryColumns(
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
                    table.Column<DateTime>(type: "TEXT", nullable: false),
                    table.Column<DateTime>(type: "TEXT", nullable: false));
            }

            internal void AddTableConstraints(CreateTableBuilder<AppCacheEntryColumns> table)
            {
                // Id and CacheId resolve to the tuple positions that the AppCacheEntryColumns type
                // maps them to.
                table.PrimaryKey("PK_AppCacheEntries9", x => x.Id);
                // With Cascade, deleting an AppCaches9 row deletes every entry whose CacheId
                // points to it, but only while SQLite foreign key enforcement is on.
                table.ForeignKey(
                    name: "FK_AppCacheEntries9_AppCaches9_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches9",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
