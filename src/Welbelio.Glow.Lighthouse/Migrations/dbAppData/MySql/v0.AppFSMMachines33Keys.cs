#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql {

    /// <inheritdoc />
    public partial class v0 : Migration {

        private sealed partial class ColumnDefinitions {
            /// <summary>
            /// Adds only the keys and expects the table to have Id and BucketId columns.
            /// </summary>
            internal void BuildMachinesTable7(CreateTableBuilder<ColumnBuilderTuple2<
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table) {
                // Id is the primary key, so every machine needs a unique, non-null Id.
                table.PrimaryKey("PK_AppFSMMachines33", x => x.Id);
                // Each machine's BucketId must match an existing bucket Id, and deleting a bucket
                // row also deletes its machines.
                table.ForeignKey(
                    name: "FK_AppFSMMachines33_AppFSMBuckets33_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
