/*
 * Sets up the keys for three link tables, AppFSMMachineTag45, 46 and 47, each of which joins a
 * machine row to a bucket tag row with the same numeric suffix. Each method takes a table builder
 * whose rows hold three column builders. It sets a composite primary key on FSMId and TagId and
 * adds two foreign keys that cascade on delete. The three methods differ only in the suffix used
 * in constraint and principal table names, and they share no state.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using MachineTagColumns = MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
using MachineTagColumnKey = MachineTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
using MachineTagTableBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>>;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables2 : Migration
    {
        private sealed partial class AppJobTagTableBuilders
        {
            /// <summary>
            /// Acts only on the builder it is given and returns nothing, so the constraints it
            /// declares take effect as part of that builder's table operation.
            /// </summary>
            internal void BuildMachineTag45Keys(MachineTagTableBuilder table)
            {
                // The key orders FSMId before TagId, following the constructor's argument order.
                // Rows (1, 5) and (1, 6) may coexist, but a second (1, 5) is rejected, and one tag
                // can still link to many machines.
                table.PrimaryKey("PK_AppFSMMachineTag45", x => new MachineTagColumnKey(x.FSMId, x.TagId));
                // Deleting a row in AppFSMBucketTags45 also deletes every link row whose TagId
                // points at it. The principal table and its Id column must exist when this
                // constraint is applied.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag45_AppFSMBucketTags45_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine in AppFSMMachines45 likewise removes its link rows, so the
                // link table need not be cleared first.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag45_AppFSMMachines45_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Follows the 45 method, but every constraint and principal table name must carry the
            /// suffix 46, or the keys would tie this table to another set's rows.
            /// </summary>
            internal void BuildMachineTag46Keys(MachineTagTableBuilder table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag46", x => new MachineTagColumnKey(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag46_AppFSMBucketTags46_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag46_AppFSMMachines46_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// The same layout bound to the tables ending in 47, with the same cascading deletes
            /// from both principal tables.
            /// </summary>
            internal void BuildMachineTag47Keys(MachineTagTableBuilder table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag47", x => new MachineTagColumnKey(x.FSMId, x.TagId));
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
