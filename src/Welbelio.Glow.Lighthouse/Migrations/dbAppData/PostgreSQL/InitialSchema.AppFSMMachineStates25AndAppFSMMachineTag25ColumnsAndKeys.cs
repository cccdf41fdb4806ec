/*
 * Builds PostgreSQL schema pieces for two tables: the keys of AppFSMMachineStates25, and the
 * columns and keys of AppFSMMachineTag25. The table methods take a CreateTableBuilder typed on a
 * row of column builders, so each key lambda selects a column from that row instead of naming it
 * by string. Every foreign key here cascades on delete.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds constraints only; the columns come from the row that the builder is typed on.
            /// </summary>
            internal void BuildMachineStatesTable7(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates25", x => x.Id);
                // Deleting a machine in AppFSMMachines25 also deletes all of its state rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates25_AppFSMMachines25_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Creates a required uuid, a required bigint and an optional string capped at 16384
            /// characters; the constructor's parameter order decides which row property each one
            /// fills.
            /// </summary>
            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> AddMachineStateColumns2(ColumnsBuilder table)
            {
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagTable7(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // A composite key on both link columns, so each machine-tag pair can be stored
                // only once.
                table.PrimaryKey("PK_AppFSMMachineTag25", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag25_AppFSMBucketTags25_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Together with the tag key above, this removes a link row when either its machine
                // or its tag is deleted.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag25_AppFSMMachines25_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
