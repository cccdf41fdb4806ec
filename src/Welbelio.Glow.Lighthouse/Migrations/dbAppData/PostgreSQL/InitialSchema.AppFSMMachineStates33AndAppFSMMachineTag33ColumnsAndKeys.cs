/*
 * Declares the keys and columns of two PostgreSQL tables for the initial schema migration. One
 * table holds machine states and links each state to a machine. The other is a tag link table
 * whose rows depend on both a machine and a bucket tag. Every foreign key here uses cascade
 * delete, so removing a parent row also removes its dependent rows.
 */
#nullable disable
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Column = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The key is the single Id column. Deleting a row in AppFSMMachines33 also deletes
            /// every state that points to it through FSMId.
            /// </summary>
            internal void CreateMachineStatesTable5(CreateTableBuilder<MachineStateRow<Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates33", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates33_AppFSMMachines33_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Returns three column operations in this order: a required uuid, a required bigint,
            /// and an optional text column limited to 16384 characters.
            /// </summary>
            internal MachineTagRow<Column, Column, Column> BuildTagRowColumns(ColumnsBuilder table)
            {
                return new MachineTagRow<Column, Column, Column>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void CreateMachineTagTable4(CreateTableBuilder<MachineTagRow<Column, Column, Column>> table)
            {
                // The composite key lets each machine and tag pair appear only once, so a
                // duplicate link is rejected.
                table.PrimaryKey("PK_AppFSMMachineTag33", x => new MachineTagKey<Column, Column>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag33_AppFSMBucketTags33_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Together with the tag key above, a link row is deleted when either its tag or
                // its machine is deleted.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag33_AppFSMMachines33_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
