/*
 * Defines the column sets and key constraints for four tag tables (numbered 2, 19, 20 and 21) in a
 * SQL Server migration. Each Build method returns a ColumnQuad, the four-builder alias declared
 * below, holding four add-column builders in a fixed layout. Each Configure method takes a
 * CreateTableBuilder typed by that quad, so its key lambdas can only select members of it. All
 * four tables use the same layout: an identity key, a required bucket reference and two nullable
 * text columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnQuad = global::OperationBuilderQuad<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The four builders are passed to ColumnQuad in a fixed order: identity bigint,
            /// required bigint, then two nullable strings.
            /// </summary>
            internal ColumnQuad BuildBucketTags19Columns(ColumnsBuilder table)
            {
                // "1, 1" on the first column sets SQL Server identity seed 1 and increment 1, so
                // row ids run 1, 2, 3 and so on. The strings carry maxLength 16384, but their
                // explicit type is nvarchar(max), and that type string is what the table is
                // created with.
                return new ColumnQuad(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Selects the quad's Id member for the primary key and its BucketId member for the
            /// foreign key.
            /// </summary>
            internal void ConfigureBucketTags19Keys(CreateTableBuilder<ColumnQuad> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags19", x => x.Id);
                // Cascade means deleting a row in AppFSMBuckets19 also deletes every tag row whose
                // BucketId points to it.
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags19_AppFSMBuckets19_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets19",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout as the table 19 columns. Only the keys configured for table 2 differ.
            /// </summary>
            internal ColumnQuad BuildBucketTags2Columns(ColumnsBuilder table)
            {
                return new ColumnQuad(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Points BucketId at AppFSMBuckets2.Id with cascade delete.
            /// </summary>
            internal void ConfigureBucketTags2Keys(CreateTableBuilder<ColumnQuad> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags2", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags2_AppFSMBuckets2_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets2",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Returns the same four-column layout as the other Build methods.
            /// </summary>
            internal ColumnQuad BuildBucketTags21Columns(ColumnsBuilder table)
            {
                return new ColumnQuad(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Keys for table 20. Deleting a row in AppFSMBuckets20 cascades to its tag rows.
            /// </summary>
            internal void ConfigureBucketTags20Keys(CreateTableBuilder<ColumnQuad> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags20", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags20_AppFSMBuckets20_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets20",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout as the other three Build methods.
            /// </summary>
            internal ColumnQuad BuildBucketTags20Columns(ColumnsBuilder table)
            {
                return new ColumnQuad(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Keys for table 21, pointing BucketId at AppFSMBuckets21.Id with cascade delete.
            /// </summary>
            internal void ConfigureBucketTags21Keys(CreateTableBuilder<ColumnQuad> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags21", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags21_AppFSMBuckets21_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets21",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
