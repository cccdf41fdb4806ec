using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using TagColumns = global::OperationBuilderQuad<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Every table number has a column and key method pair with identical columns. Only the
            /// suffix passed to AddTagKeys differs, and it must match the table being created.
            /// </summary>
            internal TagColumns DefineTagColumns48(ColumnsBuilder table)
            {
                return DefineTagColumns(table);
            }

            internal void AddTagKeys48(CreateTableBuilder<TagColumns> table)
            {
                AddTagKeys(table, "48");
            }

            internal TagColumns DefineTagColumns49(ColumnsBuilder table)
            {
                return DefineTagColumns(table);
            }

            internal void AddTagKeys49(CreateTableBuilder<TagColumns> table)
            {
                AddTagKeys(table, "49");
            }

            internal TagColumns DefineTagColumns5(ColumnsBuilder table)
            {
                return DefineTagColumns(table);
            }

            internal void AddTagKeys5(CreateTableBuilder<TagColumns> table)
            {
                AddTagKeys(table, "5");
            }

            internal TagColumns DefineTagColumns6(ColumnsBuilder table)
            {
                return DefineTagColumns(table);
            }

            internal void AddTagKeys6(CreateTableBuilder<TagColumns> table)
            {
                AddTagKeys(table, "6");
            }

            private static TagColumns DefineTagColumns(ColumnsBuilder table)
            {
                // The database assigns this id on insert.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                var bucketId = table.Column<long>(type: "bigint", nullable: false);
                // Key and value may be null, and utf8mb4 allows four-byte characters.
                var key = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                return new TagColumns(id, bucketId, key, value);
            }

            /// <summary>
            /// The suffix builds both constraint names and the referenced table name. This gives
            /// each tag table its own key names and ties it only to the bucket table with the same
            /// suffix. For example, "48" yields PK_AppFSMBucketTags48 and a foreign key onto
            /// AppFSMBuckets48.
            /// </summary>
            private static void AddTagKeys(CreateTableBuilder<TagColumns> table, string suffix)
            {
                table.PrimaryKey("PK_AppFSMBucketTags" + suffix, x => x.Id);
                // Deleting a bucket row removes its tags, while changes to a bucket's Id are not
                // carried to them.
                table.ForeignKey(
                    "FK_AppFSMBucketTags" + suffix + "_AppFSMBuckets" + suffix + "_BucketId",
                    x => x.BucketId,
                    "AppFSMBuckets" + suffix,
                    "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
