#pragma warning disable CS8981, SYSLIB1054

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql {
    using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

    public partial class v0 : Microsoft.EntityFrameworkCore.Migrations.Migration {
        private sealed partial class ColumnDefinitions {
            /// <summary>
            /// Adds the keys once the machine table's columns are defined.
            /// </summary>
            internal void ConfigureTable3(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::ColumnBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table) {
                // Id must be unique across machines.
                table.PrimaryKey("PK_AppFSMMachines8", x => x.Id);
                // Deleting a row in AppFSMBuckets8 also deletes every machine whose BucketId holds
                // that row's Id, and a BucketId that matches no bucket Id is refused.
                table.ForeignKey(
                    name: "FK_AppFSMMachines8_AppFSMBuckets8_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets8",
                    principalColumn: "Id",
                    onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            }
        }
    }
}
