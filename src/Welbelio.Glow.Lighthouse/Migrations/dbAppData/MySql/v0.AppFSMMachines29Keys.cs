using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

#pragma warning disable CA1814 // prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The key and foreign key pick their columns from the table's column builders, so Id
            /// and BucketId must be among them.
            /// </summary>
            internal void BuildMachinesTable6(CreateTableBuilder<ColumnBuilderTuple2<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachines29", x => x.Id);
                // Deleting a bucket deletes its machines. With NoAction on update, MySQL rejects
                // changing a bucket Id that machines still reference. A null principal schema
                // means the bucket table is in the same database.
                table.ForeignKey(
                    name: "FK_AppFSMMachines29_AppFSMBuckets29_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets29",
                    principalColumn: "Id",
                    principalSchema: null,
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
