/*
 * Supplies the create-table steps for the AppFSMMachineStates47 and AppFSMMachineTag47 tables. One
 * method returns three column definitions, and the other two add primary keys and cascading
 * foreign keys. Those two work on builders typed over row shapes whose properties are all column
 * builders, and their key lambdas pick columns from those properties. A create-table call hands
 * over such a builder only after its columns lambda has produced the row.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using MachineStateColumns = global::MachineStateRow<
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using MachineTagColumns = global::MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesTable19(CreateTableBuilder<MachineStateColumns> table)
            {
                // The key is the Id column alone, and the foreign key ties FSMId to
                // AppFSMMachines47.Id.
                table.PrimaryKey("PK_AppFSMMachineStates47", x => x.Id);
                // With cascade, deleting an AppFSMMachines47 row also deletes its state rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates47_AppFSMMachines47_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagColumns DefineMachineStateColumns19(ColumnsBuilder table)
            {
                // Builds a non-null uniqueidentifier, a non-null bigint and a nullable nvarchar
                // column, in that order; the constructor's argument order decides which row
                // property gets each.
                return new MachineTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagsTable9(CreateTableBuilder<MachineTagColumns> table)
            {
                // The composite key makes each (FSMId, TagId) pair unique, so one tag cannot be
                // linked to the same machine twice, and neither part may be null.
                table.PrimaryKey("PK_AppFSMMachineTag47", x => new { x.FSMId, x.TagId });
                // Both foreign keys cascade, so deleting either the tag or the machine removes the
                // link rows that point to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag47_AppFSMBucketTags47_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag47_AppFSMMachines47_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
