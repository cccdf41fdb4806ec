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
            /// Adds the key and bucket link to the machines table.
            /// </summary>
            internal void BuildTable2(CreateTableBuilder<ColumnBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // Id must be unique and non-null for every machine row.
                table.PrimaryKey("PK_AppFSMMachines31", x => x.Id);
                // Deleting a row in AppFSMBuckets31 also deletes every machine whose BucketId
                // points to it, and each BucketId must match an existing bucket Id.
                table.ForeignKey(
                        name: "FK_AppFSMMachines31_AppFSMBuckets31_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
