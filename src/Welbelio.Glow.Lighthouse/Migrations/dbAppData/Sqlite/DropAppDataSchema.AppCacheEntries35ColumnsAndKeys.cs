/*
 * Builds, for an SQLite migration, the sixteen columns and the keys of the table whose primary key
 * is PK_AppCacheEntries35. DefineColumns13 packs the column builders into one ColumnSet tuple.
 * DefineKeys2 then reads members of that tuple to set the primary key and a foreign key to
 * AppCaches35. The table builder must therefore be typed over the tuple that DefineColumns13
 * returns.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
#nullable disable
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using ColumnSet = global::OperationBuilderTuple3<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns the columns in a fixed order, so each tuple position keeps meaning the same
            /// column. DefineKeys2 finds the key columns through the tuple's members.
            /// </summary>
            internal ColumnSet DefineColumns13(ColumnsBuilder table)
            {
                // Only the first column autoincrements. Nullable long and int columns here become
                // optional INTEGER values, and both DateTime columns are stored as TEXT.
                return new ColumnSet(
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

            /// <summary>
            /// Needs a table builder created from the ColumnSet that DefineColumns13 returns, since
            /// the key lambdas select that tuple's members.
            /// </summary>
            internal void DefineKeys2(CreateTableBuilder<ColumnSet> table)
            {
                table.PrimaryKey("PK_AppCacheEntries35", x => x.Id);
                // With cascade, deleting an AppCaches35 row also deletes each row here whose
                // CacheId references its Id.
                table.ForeignKey(
                    name: "FK_AppCacheEntries35_AppCaches35_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches35",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
