/*
 * Supplies the column builders and key setups that an Entity Framework Core migration uses when it
 * creates the AppFSMMachineStates41 and AppFSMMachineTag41 tables. The aliases fix the row types
 * to column builders, so the key lambdas pick columns by the row's property names. Each Configure
 * method fits the constraints callback that CreateTable calls after the columns are defined.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using MachineStateColumns = global::MachineStateRow<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;
    using MachineTagColumns = global::MachineTagRow<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;
    using MachineTagPrimaryKey = global::MachineTagKey<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureMachineStateTable(CreateTableBuilder<MachineStateColumns> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates41", x => x.Id);
                // Cascade means that deleting a row in AppFSMMachines41 also deletes every state
                // row whose FSMId points to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates41_AppFSMMachines41_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the three columns in the order the row constructor takes them: a non-null
            /// Guid, a non-null bigint, and a nullable string. The string keeps type nvarchar(max)
            /// but also carries maxLength 16384 as migration metadata.
            /// </summary>
            internal MachineTagColumns CreateMachineStateColumns2(ColumnsBuilder table)
            {
                return new MachineTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void ConfigureMachineTagTable(CreateTableBuilder<MachineTagColumns> table)
            {
                // The composite key over FSMId and TagId lets each machine carry a given tag at
                // most once.
                table.PrimaryKey("PK_AppFSMMachineTag41", x => new MachineTagPrimaryKey(x.FSMId, x.TagId));
                // Deleting a bucket tag cascades to remove its links to machines.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag41_AppFSMBucketTags41_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine likewise removes its tag links, so a link row needs both of
                // its parents to exist.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag41_AppFSMMachines41_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
