/*
 * Supplies the column and constraint definitions that the migration's create-table calls use for
 * the AppFSMMachineStates29 and AppFSMMachineTag29 tables. EF Core's CreateTable runs the columns
 * delegate first and passes the row object it returns to the constraints delegate, which is where
 * these constraint methods are used. The constraint lambdas pick key columns by member of that
 * row.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesConstraints(
                CreateTableBuilder<MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // Uses a single-column key on the row's Id member.
                table.PrimaryKey("PK_AppFSMMachineStates29", x => x.Id);
                // Deleting a machine in AppFSMMachines29 also deletes its state rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates29_AppFSMMachines29_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// The three builders are passed by position, so reordering them would attach these SQL
            /// types to different MachineTagRow members.
            /// </summary>
            internal MachineTagRow<ColumnOp, ColumnOp, ColumnOp> BuildMachineTagColumns(ColumnsBuilder table)
            {
                return new MachineTagRow<ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagConstraints(CreateTableBuilder<MachineTagRow<ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The key is composite, so each pairing of FSMId and TagId can appear only once.
                table.PrimaryKey("PK_AppFSMMachineTag29", x => new { x.FSMId, x.TagId });
                // With this cascade and the one on FSMId, deleting either the bucket tag or the
                // machine removes the link row.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag29_AppFSMBucketTags29_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag29_AppFSMMachines29_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
