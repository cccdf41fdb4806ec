/*
 * Sets up keys and foreign keys for two PostgreSQL tables created by this EF Core migration, and
 * builds a three-column set for a table's CreateTable call. Both table builders add their
 * constraints to CreateTable builders whose row types map columns to the migration's column
 * operations.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using System;

    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

    using Welbelio.Glow.Lighthouse.AppDataDatabase;

    using ColumnOp = global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesTable(CreateTableBuilder<MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The state table is keyed by its single Id column.
                table.PrimaryKey("PK_AppFSMMachineStates1", x => x.Id);
                // Cascade delete means removing a row from AppFSMMachines1 also removes every
                // state row whose FSMId points at it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates1_AppFSMMachines1_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines1",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds a non-null uuid column, a non-null bigint column and a nullable string column
            /// of at most 16384 characters, then wraps them in a MachineTagRow in that order.
            /// </summary>
            internal MachineTagRow<ColumnOp, ColumnOp, ColumnOp> AddMachineStateColumns(ColumnsBuilder table)
            {
                return new MachineTagRow<ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagsTable(CreateTableBuilder<MachineTagRow<ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The composite key on FSMId and TagId allows each machine–tag pair at most once.
                table.PrimaryKey("PK_AppFSMMachineTag1", x => new MachineTagKey<ColumnOp, ColumnOp>(x.FSMId, x.TagId));
                // Deleting a tag from AppFSMBucketTags1 cascades to remove its links here.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag1_AppFSMBucketTags1_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags1",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine likewise cascades to remove all of its tag links.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag1_AppFSMMachines1_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines1",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
