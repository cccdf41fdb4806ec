/*
 * Supplies the SQL Server key setup for the AppFSMMachineStates28 and AppFSMMachineTag28 tables,
 * plus the three column definitions of the tag table. The create-table methods take builders typed
 * over the row shapes MachineStateRow and MachineTagRow, so their key and foreign-key lambdas
 * select columns through those rows' properties.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateMachineStatesTable4(CreateTableBuilder<MachineStateRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates28", x => x.Id);
                // Deleting a row of AppFSMMachines28 also deletes every state whose FSMId points
                // at it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates28_AppFSMMachines28_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Columns go to the row constructor by position, so their order must match the order
            /// of MachineTagRow's parameters. Only the string column accepts null, and its explicit
            /// nvarchar(max) type is what the table gets.
            /// </summary>
            internal MachineTagRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineMachineTagColumns(ColumnsBuilder table)
            {
                return new MachineTagRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void CreateMachineTagTable3(CreateTableBuilder<MachineTagRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                // The composite key pairs FSMId with TagId, so a machine can hold a given tag at
                // most once.
                table.PrimaryKey("PK_AppFSMMachineTag28", x => new { x.FSMId, x.TagId });
                // Both foreign keys cascade, so removing either the tag or the machine also
                // removes the link row that joins them.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag28_AppFSMBucketTags28_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag28_AppFSMMachines28_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
