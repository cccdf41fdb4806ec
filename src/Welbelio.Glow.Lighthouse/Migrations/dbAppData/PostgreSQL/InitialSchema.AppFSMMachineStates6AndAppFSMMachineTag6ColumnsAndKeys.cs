/*
 * Helpers for the initial PostgreSQL schema that define the columns, primary keys and foreign keys
 * of the AppFSMMachineStates6 and AppFSMMachineTag6 tables. The column builder returns a typed row
 * of three operations. The table builders' lambdas then name the key and foreign-key columns
 * through that row's properties. Every foreign key cascades on delete, so dependent rows disappear
 * with their machine or tag.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Sets the primary key on Id and ties FSMId to AppFSMMachines6, so deleting a machine
            /// deletes its state rows.
            /// </summary>
            internal void CreateMachineStatesTable10(CreateTableBuilder<MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates6", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates6_AppFSMMachines6_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines6",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the three columns in constructor order: a required uuid, a required bigint,
            /// and a nullable string limited to 16384 characters, which PostgreSQL stores as
            /// character varying(16384).
            /// </summary>
            internal MachineTagRow<ColumnOp, ColumnOp, ColumnOp> DefineStateColumns8(ColumnsBuilder table)
            {
                return new MachineTagRow<ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void CreateMachineTagTable7(CreateTableBuilder<MachineTagRow<ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The key spans FSMId and TagId together, so a machine can carry a given tag at
                // most once while having many different tags.
                table.PrimaryKey("PK_AppFSMMachineTag6", x => new MachineTagKey<ColumnOp, ColumnOp>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag6_AppFSMBucketTags6_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags6",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // The second cascade means that deleting a machine also removes all of its tag
                // links.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag6_AppFSMMachines6_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines6",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
