#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using System;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Welbelio.Glow.Lighthouse.AppDataDatabase;
    using BucketColumns = global::OperationBuilderTuple2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// A table takes only one primary key, so call either this method or
            /// AddBucketsPrimaryKey46 on a given table, not both.
            /// </summary>
            internal void AddBucketsPrimaryKey45(CreateTableBuilder<BucketColumns> table)
            {
                // The key must cover the identity column, because MySQL rejects an AUTO_INCREMENT
                // column that is not part of a key.
                table.PrimaryKey("PK_AppFSMBuckets45", x => x.Id);
            }

            internal BucketColumns CreateBucketColumns(ColumnsBuilder table)
            {
                // Arguments bind by position to the tuple's members, so reordering them changes
                // which column each member names; all eleven must stay in step with BucketColumns.
                return new BucketColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "varchar(255)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<bool>(type: "tinyint(1)", nullable: false),
                    table.Column<bool>(type: "tinyint(1)", nullable: false));
            }

            internal void AddBucketsPrimaryKey46(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets46", x => x.Id);
            }
        }
    }
}
