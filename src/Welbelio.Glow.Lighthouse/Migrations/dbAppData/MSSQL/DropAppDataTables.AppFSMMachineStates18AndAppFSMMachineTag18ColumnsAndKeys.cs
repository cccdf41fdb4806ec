/*
 * Supplies the column and constraint callbacks that this migration's CreateTable calls hand to EF
 * Core for the SQL Server tables AppFSMMachineStates18 and the link table AppFSMMachineTag18.
 * Column builders come back as positional row objects, and the constraint lambdas pick columns
 * from those objects by property, so a column factory's argument order decides which property each
 * column backs. Both tables depend on AppFSMMachines18 through cascading foreign keys.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using MachineStateColumns = MachineStateRow<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;
    using MachineTagColumns = MachineTagRow<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;
    using MachineTagKeyColumns = MachineTagKey<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesTable6(CreateTableBuilder<MachineStateColumns> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates18", x => x.Id);
                // With cascade, deleting a row in AppFSMMachines18 also deletes the state rows
                // whose FSMId points to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates18_AppFSMMachines18_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines18",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagColumns DefineMachineStateColumns5(ColumnsBuilder table)
            {
                // The arguments are positional: a non-null Guid, a non-null bigint, then a
                // nullable nvarchar(max) with a 16384 length hint. Reordering them changes which
                // row property each column backs.
                return new MachineTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagTable3(CreateTableBuilder<MachineTagColumns> table)
            {
                // The composite key on FSMId and TagId lets each machine carry a given tag at most
                // once.
                table.PrimaryKey("PK_AppFSMMachineTag18", x => new MachineTagKeyColumns(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag18_AppFSMBucketTags18_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags18",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Since both foreign keys cascade, deleting either the tag or the machine removes
                // the link row.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag18_AppFSMMachines18_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines18",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
