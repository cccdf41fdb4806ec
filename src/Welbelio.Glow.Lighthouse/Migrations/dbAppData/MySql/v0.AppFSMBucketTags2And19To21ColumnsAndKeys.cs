using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using TagColumns = OperationBuilderQuad<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <summary>
        /// Column sets and key setup for the bucket tag tables. All four column sets have the same
        /// shape, so a change to one should be made in all four to keep the tables alike.
        /// </summary>
        private sealed partial class ColumnDefinitions
        {
            internal TagColumns BuildTagColumnsSet1(ColumnsBuilder table)
            {
                // Identity column: MySQL assigns the value on insert, so inserts leave Id unset.
                // It is also the primary key.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                // Not nullable, so every tag row must name a bucket. The foreign key makes that
                // bucket exist.
                var bucketId = table.Column<long>(type: "bigint", nullable: false);
                // Both text columns are nullable, so a tag may hold either value, both or neither.
                // utf8mb4 stores any Unicode character, including four-byte ones such as emoji.
                var firstText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                // The columns are passed as id, bucket id, first text, second text. The key
                // methods read Id and BucketId from the result, so swapping arguments would key
                // the table on the wrong column.
                return new TagColumns(id, bucketId, firstText,
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void ConfigureTagKeys19(CreateTableBuilder<TagColumns> table)
            {
                // Constraint names must be unique within the database. The number in each name
                // ties it to its bucket table, here AppFSMBuckets19.
                table.PrimaryKey("PK_AppFSMBucketTags19", x => x.Id);
                // Deleting a bucket row deletes all its tag rows, so tags never outlive their
                // bucket. The principal table must exist before this table is created.
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags19_AppFSMBuckets19_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets19",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same shape as set 1.
            /// </summary>
            internal TagColumns BuildTagColumnsSet2(ColumnsBuilder table)
            {
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                var bucketId = table.Column<long>(type: "bigint", nullable: false);
                var firstText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                return new TagColumns(id, bucketId, firstText,
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void ConfigureTagKeys22(CreateTableBuilder<TagColumns> table)
            {
                // Same key rules as for the table 19 keys.
                table.PrimaryKey("PK_AppFSMBucketTags2", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags2_AppFSMBuckets2_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets2",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal TagColumns BuildTagColumnsSet3(ColumnsBuilder table)
            {
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                var bucketId = table.Column<long>(type: "bigint", nullable: false);
                var firstText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                return new TagColumns(id, bucketId, firstText,
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void ConfigureTagKeys20(CreateTableBuilder<TagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags20", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags20_AppFSMBuckets20_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets20",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal TagColumns BuildTagColumnsSet4(ColumnsBuilder table)
            {
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                var bucketId = table.Column<long>(type: "bigint", nullable: false);
                var firstText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                return new TagColumns(id, bucketId, firstText,
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void ConfigureTagKeys21(CreateTableBuilder<TagColumns> table)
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
