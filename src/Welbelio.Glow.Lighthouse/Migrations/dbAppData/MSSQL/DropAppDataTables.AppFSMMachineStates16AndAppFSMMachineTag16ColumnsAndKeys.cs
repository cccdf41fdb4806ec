/*
 * Builds parts of two SQL Server tables for an Entity Framework Core migration. The first table is
 * keyed by Id and has a cascading link to AppFSMMachines16. The second is a link table keyed by
 * the FSMId and TagId pair, and it cascades from both AppFSMMachines16 and AppFSMBucketTags16. One
 * method creates the three column builders for the link table's row. The two Configure methods add
 * keys and foreign keys to rows whose columns are already defined.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureMachineStatesTable(CreateTableBuilder<MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates16", x => x.Id);
                // Cascade means that deleting a row in AppFSMMachines16 also deletes the rows here
                // whose FSMId points to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates16_AppFSMMachines16_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnOp, ColumnOp, ColumnOp> DefineMachineStateColumns3(ColumnsBuilder table)
            {
                // The two non-nullable columns must get values on every insert; only the string
                // column may hold NULL.
                return new MachineTagRow<ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void ConfigureMachineTagsTable(CreateTableBuilder<MachineTagRow<ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The composite key forbids duplicate FSMId and TagId pairs, so a tag is linked to
                // a given machine at most once.
                table.PrimaryKey("PK_AppFSMMachineTag16", x => new MachineTagKey<ColumnOp, ColumnOp>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag16_AppFSMBucketTags16_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Because both foreign keys cascade, deleting either the machine or the tag
                // removes the link row.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag16_AppFSMMachines16_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
