/*
 * Supplies the PostgreSQL column and constraint definitions for the machine-states table and the
 * machine-tag link table in the initial schema migration. BuildMachineColumns produces the tag
 * table's three columns, and the two Create methods then add primary keys and cascading foreign
 * keys to the machine and bucket-tag tables, using the builder's typed row lambdas.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Column = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using MachineStateColumns = global::MachineStateRow<Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column>;
    using MachineTagColumns = global::MachineTagRow<Column, Column, Column>;
    using MachineTagColumnsKey = global::MachineTagKey<Column, Column>;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateMachineStatesTable(CreateTableBuilder<MachineStateColumns> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates0", x => x.Id);
                // Cascade means deleting a machine in AppFSMMachines0 also deletes its state rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates0_AppFSMMachines0_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines0",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagColumns BuildMachineColumns(ColumnsBuilder table)
            {
                // Columns are passed by position, so their order must match the MachineTagRow
                // constructor: a non-null uuid, a non-null bigint, then a nullable text column
                // capped at 16384 characters.
                return new MachineTagColumns(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void CreateMachineTagTable(CreateTableBuilder<MachineTagColumns> table)
            {
                // A composite key over FSMId and TagId lets each machine carry a given tag only
                // once.
                table.PrimaryKey("PK_AppFSMMachineTag0", x => new MachineTagColumnsKey(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag0_AppFSMBucketTags0_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags0",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // With both cascades, a link row is removed when either its tag or its machine is
                // deleted.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag0_AppFSMMachines0_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines0",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
