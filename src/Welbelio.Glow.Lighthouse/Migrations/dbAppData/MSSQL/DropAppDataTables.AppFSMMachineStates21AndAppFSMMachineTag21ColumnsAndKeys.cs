/*
 * Configures SQL Server columns, keys and foreign keys for the AppFSMMachineStates21 and
 * AppFSMMachineTag21 tables within this migration. The tag table is built in two steps:
 * DefineTagColumns6 returns the row of column builders, and BuildMachineTagTable6 receives a table
 * builder typed on that row, so its key lambdas pick those same columns by property.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStateTable6(CreateTableBuilder<MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The state table is keyed by its single Id column.
                table.PrimaryKey("PK_AppFSMMachineStates21", x => x.Id);
                // Deleting a row in AppFSMMachines21 cascades to its states, while updates to the
                // machine Id are not propagated.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates21_AppFSMMachines21_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines21",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnOp, ColumnOp, ColumnOp> DefineTagColumns6(ColumnsBuilder table)
            {
                // Both key columns are non-nullable, which SQL Server requires for primary key
                // columns.
                var fsmId = table.Column<Guid>(type: "uniqueidentifier", nullable: false);
                var tagId = table.Column<long>(type: "bigint", nullable: false);
                var content = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                return new MachineTagRow<ColumnOp, ColumnOp, ColumnOp>(fsmId, tagId, content);
            }

            internal void BuildMachineTagTable6(CreateTableBuilder<MachineTagRow<ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The composite key makes each FSMId and TagId pair unique, so one machine can
                // hold many tags and one tag can sit on many machines, but never twice on the same
                // one.
                table.PrimaryKey("PK_AppFSMMachineTag21", x => new MachineTagKey<ColumnOp, ColumnOp>(x.FSMId, x.TagId));
                // Removing a bucket tag deletes every machine-tag link that uses it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag21_AppFSMBucketTags21_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags21",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
                // Removing a machine likewise deletes its tag links, so a link row disappears when
                // either side is deleted.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag21_AppFSMMachines21_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines21",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
