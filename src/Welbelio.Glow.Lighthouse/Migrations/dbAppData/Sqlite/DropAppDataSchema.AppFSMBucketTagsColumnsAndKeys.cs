/*
 * Supplies the columns and keys for four tag tables with the same structure, told apart only by a
 * numeric suffix on the table and constraint names. Columns come from a BuildTagColumnsNN method.
 * The table builder made from them then goes to the matching AddTagKeysNN, so the keys name the
 * same suffixed tables. Every suffix shares one private column builder and one private key
 * builder.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using TagColumns = OperationBuilderQuad<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Each call invokes table.Column again, so every table gets its own four builders: an
            /// autoincrementing non-null integer, a non-null integer, and two nullable TEXT columns
            /// capped at 16384 characters.
            /// </summary>
            private static TagColumns BuildTagColumns(ColumnsBuilder table)
            {
                return new TagColumns(
                    table.Column<long>(type: "INTEGER", nullable: false).Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            private static void AddTagKeys(CreateTableBuilder<TagColumns> table, string suffix)
            {
                // With suffix "15" the key is named "PK_AppFSMBucketTags15".
                table.PrimaryKey("PK_AppFSMBucketTags" + suffix, x => x.Id);
                // With suffix "15" this links BucketId to Id in AppFSMBuckets15, so that table
                // must exist. Deleting a bucket row also deletes its tag rows.
                table.ForeignKey(
                    "FK_AppFSMBucketTags" + suffix + "_AppFSMBuckets" + suffix + "_BucketId",
                    x => x.BucketId,
                    "AppFSMBuckets" + suffix,
                    "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// These wrappers differ only in suffix. Pair each columns method with the keys method
            /// of the same number.
            /// </summary>
            internal TagColumns BuildTagColumns15(ColumnsBuilder table)
            {
                return BuildTagColumns(table);
            }

            internal void AddTagKeys15(CreateTableBuilder<TagColumns> table)
            {
                AddTagKeys(table, "15");
            }

            internal TagColumns BuildTagColumns16(ColumnsBuilder table)
            {
                return BuildTagColumns(table);
            }

            internal void AddTagKeys16(CreateTableBuilder<TagColumns> table)
            {
                AddTagKeys(table, "16");
            }

            internal TagColumns BuildTagColumns17(ColumnsBuilder table)
            {
                return BuildTagColumns(table);
            }

            internal void AddTagKeys17(CreateTableBuilder<TagColumns> table)
            {
                AddTagKeys(table, "17");
            }

            internal TagColumns BuildTagColumns18(ColumnsBuilder table)
            {
                return BuildTagColumns(table);
            }

            /// <summary>
            /// Suffix "18" points the foreign key at AppFSMBuckets18.
            /// </summary>
            internal void AddTagKeys18(CreateTableBuilder<TagColumns> table)
            {
                AddTagKeys(table, "18");
            }
        }
    }
}
