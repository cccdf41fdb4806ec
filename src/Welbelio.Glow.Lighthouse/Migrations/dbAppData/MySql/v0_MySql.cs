/*
 * Adds the primary key and the bucket foreign key to the AppFSMMachines27 table, which the v0
 * MySQL migration creates.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The lambdas select columns from the table's column tuple, so that tuple must expose
            /// Id and BucketId.
            /// </summary>
            internal void ConfigureKeys2(CreateTableBuilder<ColumnBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The key covers Id alone, so each machine row needs a distinct Id.
                table.PrimaryKey("PK_AppFSMMachines27", x => x.Id);
                // Each BucketId must match an existing AppFSMBuckets27 Id. Because of the cascade,
                // deleting a bucket also deletes every machine row that references it.
                table.ForeignKey(
                    name: "FK_AppFSMMachines27_AppFSMBuckets27_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets27",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
