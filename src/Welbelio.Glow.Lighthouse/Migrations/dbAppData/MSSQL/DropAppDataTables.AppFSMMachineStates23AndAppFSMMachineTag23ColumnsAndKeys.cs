/*
 * Supplies the key and foreign-key setup for two tables of an Entity Framework Core migration that
 * targets SQL Server, plus a column factory for a three-column row type. The build methods receive
 * a CreateTableBuilder whose row type carries the column builders and pick columns from it through
 * lambdas, so they only register constraints and create no columns. DefineMachineStateColumns8
 * returns an instance of the same MachineTagRow type that BuildMachineTagsTable6 expects, so its
 * result fits as the column set for that builder. The methods share no state, and nothing here
 * depends on the order in which they are called.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL {
    public partial class DropAppDataTables : Migration {
        private sealed partial class ColumnDefinitions {
            /// <summary>
            /// Registers the primary key and the single foreign key for the table whose row type is
            /// MachineStateRow; of its eighteen column builders, only Id and FSMId are used here.
            /// </summary>
            internal void BuildMachineStatesTable10(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::MachineStateRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table) {
                // Id alone identifies a row, so a second row with the same Id is rejected by the
                // database.
                table.PrimaryKey("PK_AppFSMMachineStates23", x => x.Id);
                // With Cascade, deleting a row in AppFSMMachines23 also deletes every row here
                // whose FSMId points at it, so FSMId must hold an existing Id of that table.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates23_AppFSMMachines23_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds three column operations in this order: a non-nullable uniqueidentifier, a
            /// non-nullable bigint, and a nullable nvarchar(max) that also records a maxLength of
            /// 16384; the store type stays nvarchar(max) because it is given explicitly.
            /// </summary>
            internal global::MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> DefineMachineStateColumns8(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table) => new global::MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<Guid>(type: "uniqueidentifier", nullable: false), table.Column<long>(type: "bigint", nullable: false), table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));

            /// <summary>
            /// Registers a composite primary key and two cascading foreign keys for the
            /// MachineTagRow table, making it a link between AppFSMMachines23 and
            /// AppFSMBucketTags23.
            /// </summary>
            internal void BuildMachineTagsTable6(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table) {
                // The key spans both columns, so each FSMId and TagId pair can appear only once,
                // while one FSMId may pair with many TagId values and the reverse.
                table.PrimaryKey("PK_AppFSMMachineTag23", x => new { x.FSMId, x.TagId });
                // Deleting a row in AppFSMBucketTags23 removes every link row that uses it as
                // TagId.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag23_AppFSMBucketTags23_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a row in AppFSMMachines23 removes every link row that uses it as FSMId,
                // so a link row is removed when either of its two parents is deleted.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag23_AppFSMMachines23_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
