/*
 * Defines the columns and keys of the AppCacheEntries35 table for the SQL Server migrations of
 * DropAppDataTables. DefineEntryColumns7 packs sixteen column builders into the EntryColumns
 * tuple, and that tuple becomes the row shape of a CreateTableBuilder. DefineEntryKeys then adds a
 * primary key and a foreign key through the Id and CacheId members of that shape, so the columns
 * must be defined before the keys.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using EntryColumns = global::OperationBuilderTuple3<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds the tuple by position, so each argument fills the slot of the matching type
            /// argument in the EntryColumns alias. Reordering the arguments changes which column
            /// each slot stands for.
            /// </summary>
            internal EntryColumns DefineEntryColumns7(ColumnsBuilder table)
            {
                // The first column's identity annotation "1, 1" starts values at 1 and steps by 1
                // per row. On the nvarchar(max) and varbinary(max) columns, the maxLength values
                // are kept in the operation, but the explicit max type stays the SQL type.
                return new EntryColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<DateTime>(type: "datetime2", nullable: false),
                    table.Column<DateTime>(type: "datetime2", nullable: false));
            }

            internal void DefineEntryKeys(CreateTableBuilder<EntryColumns> table)
            {
                // Keys the table on the tuple's Id member.
                table.PrimaryKey("PK_AppCacheEntries35", x => x.Id);
                // Deleting an AppCaches35 row cascades to its entries here, while NoAction leaves
                // changes to its Id unpropagated. A null principalSchema falls back to the default
                // schema.
                table.ForeignKey(
                    name: "FK_AppCacheEntries35_AppCaches35_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches35",
                    principalColumn: "Id",
                    principalSchema: null,
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
