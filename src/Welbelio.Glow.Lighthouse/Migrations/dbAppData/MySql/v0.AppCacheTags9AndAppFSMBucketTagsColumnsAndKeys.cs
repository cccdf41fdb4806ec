/*
 * Supplies the column and key setup for MySQL tables of cache tags (table 9) and of bucket tags
 * (tables 0, 1 and 10) in an EF Core migration. A table is built in two steps. First a define
 * method returns a four-slot tuple of column builders: an identity bigint, a required bigint
 * reference, and two nullable utf8mb4 TEXT columns with a maximum length of 16384. Then the
 * matching key method receives the create-table builder typed by that tuple and declares a primary
 * key on Id and a cascading foreign key to the parent table. All bucket-tag variants share one
 * private column definer and one key helper that appends the table number to every name.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineCacheTagColumns2(ColumnsBuilder table)
            {
                // The identity annotation makes MySQL generate values for the first column, so
                // inserts need not supply it.
                return new BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void AddCacheTagKeys9(CreateTableBuilder<BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppCacheTags9", x => x.Id);
                // Because of the cascade, deleting a row in AppCaches9 also deletes every tag row
                // whose CacheId points to it.
                table.ForeignKey(
                    name: "FK_AppCacheTags9_AppCaches9_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches9",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderQuad<ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineBucketTagColumns0(ColumnsBuilder table)
            {
                // Tables 0, 1 and 10 have identical columns, so each numbered wrapper delegates
                // here and only their key names differ.
                return DefineBucketTagColumns(table);
            }

            internal void AddBucketTagKeys0(CreateTableBuilder<OperationBuilderQuad<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                AddBucketTagKeys(table, "0");
            }

            internal OperationBuilderQuad<ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineBucketTagColumns1(ColumnsBuilder table)
            {
                return DefineBucketTagColumns(table);
            }

            internal void AddBucketTagKeys1(CreateTableBuilder<OperationBuilderQuad<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                AddBucketTagKeys(table, "1");
            }

            internal OperationBuilderQuad<ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineBucketTagColumns10(ColumnsBuilder table)
            {
                return DefineBucketTagColumns(table);
            }

            internal void AddBucketTagKeys10(CreateTableBuilder<OperationBuilderQuad<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                AddBucketTagKeys(table, "10");
            }

            private static OperationBuilderQuad<ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineBucketTagColumns(ColumnsBuilder table)
            {
                // Each call adds new column operations to the builder it is given, so every
                // bucket-tag table gets its own set.
                return new OperationBuilderQuad<ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            private static void AddBucketTagKeys(CreateTableBuilder<OperationBuilderQuad<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table, string suffix)
            {
                // The suffix is joined as text. For example, "10" gives PK_AppFSMBucketTags10 and
                // FK_AppFSMBucketTags10_AppFSMBuckets10_BucketId, referencing AppFSMBuckets10,
                // while "1" gives names ending in 1 that stay distinct.
                table.PrimaryKey("PK_AppFSMBucketTags" + suffix, x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMBucketTags" + suffix + "_AppFSMBuckets" + suffix + "_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets" + suffix,
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
