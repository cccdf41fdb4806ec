/*
 * Defines the columns and keys for four tables of the same shape, numbered 33 to 36, as SQL Server
 * migration operations. Each Build...Columns method adds an identity bigint key, a required bigint
 * bucket reference and two nullable nvarchar(max) text columns, then packs their builders into one
 * quad. Each matching Add...Keys method receives the create-table builder typed on that quad. It
 * declares the primary key on the quad's Id member and a cascading foreign key from BucketId to
 * the bucket table with the same number. The key method's builder type comes from the column
 * method's return type, so the columns must be built first.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
using BucketTagsColumns = OperationBuilderQuad<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal BucketTagsColumns BuildBucketTags33Columns(ColumnsBuilder table)
            {
                // Identity seed and increment are both 1, so SQL Server numbers rows 1, 2, 3 and
                // inserts do not supply this value.
                ColumnBuilder id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                ColumnBuilder bucketId = table.Column<long>(type: "bigint", nullable: false);
                // SQL Server declares the column with the explicit nvarchar(max) type. The 16384
                // length is carried on the operation but does not cap the stored text.
                ColumnBuilder largeText = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                // The fourth column is built inline with the same definition as largeText. The
                // order of the arguments decides which quad slot each builder fills, and the key
                // lambdas select members of that quad.
                return new BucketTagsColumns(id, bucketId, largeText,
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// The foreign key needs AppFSMBuckets33, with an Id column, to exist before this table
            /// is created. With cascade, deleting a bucket row also deletes its tag rows.
            /// </summary>
            internal void AddBucketTags33Keys(CreateTableBuilder<BucketTagsColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags33", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags33_AppFSMBuckets33_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same column set as the 33 table. Each method repeats its own definitions, so a
            /// change here does not reach the other three tables.
            /// </summary>
            internal BucketTagsColumns BuildBucketTags34Columns(ColumnsBuilder table)
            {
                ColumnBuilder id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                ColumnBuilder bucketId = table.Column<long>(type: "bigint", nullable: false);
                ColumnBuilder largeText = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                return new BucketTagsColumns(id, bucketId, largeText,
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void AddBucketTags34Keys(CreateTableBuilder<BucketTagsColumns> table)
            {
                // The constraint names carry the table number, which keeps each table's key names
                // distinct from the other three.
                table.PrimaryKey("PK_AppFSMBucketTags34", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags34_AppFSMBuckets34_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Column layout identical to tables 33 and 34, for table 35.
            /// </summary>
            internal BucketTagsColumns BuildBucketTags35Columns(ColumnsBuilder table)
            {
                ColumnBuilder id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                ColumnBuilder bucketId = table.Column<long>(type: "bigint", nullable: false);
                ColumnBuilder largeText = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                return new BucketTagsColumns(id, bucketId, largeText,
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// The parent is AppFSMBuckets35, so each tag table is paired with the bucket table of
            /// the same number and never with another.
            /// </summary>
            internal void AddBucketTags35Keys(CreateTableBuilder<BucketTagsColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags35", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags35_AppFSMBuckets35_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets35",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Column layout identical to the other three tables, for table 36.
            /// </summary>
            internal BucketTagsColumns BuildBucketTags36Columns(ColumnsBuilder table)
            {
                ColumnBuilder id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                ColumnBuilder bucketId = table.Column<long>(type: "bigint", nullable: false);
                ColumnBuilder largeText = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                return new BucketTagsColumns(id, bucketId, largeText,
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void AddBucketTags36Keys(CreateTableBuilder<BucketTagsColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags36", x => x.Id);
                // Cascade means that removing an AppFSMBuckets36 row also removes the rows here
                // that reference it through BucketId.
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags36_AppFSMBuckets36_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
