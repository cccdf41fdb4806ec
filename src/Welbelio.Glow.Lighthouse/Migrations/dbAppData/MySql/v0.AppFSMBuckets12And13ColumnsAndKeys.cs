using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
    using BucketColumns = OperationBuilderTuple2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <summary>
        /// Groups the column and key definitions shared by the two bucket tables, which have the
        /// same shape.
        /// </summary>
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// MySQL only accepts an identity (AUTO_INCREMENT) column that is indexed, so a table
            /// built from these columns needs this key or another index covering the identity
            /// column.
            /// </summary>
            internal void DefineBucketKey12(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets12", x => x.Id);
            }

            /// <summary>
            /// Returns the eleven column builders in tuple order. The arguments are positional, so
            /// moving one changes which column each tuple member refers to and the order of the
            /// table's columns.
            /// </summary>
            internal BucketColumns DefineBucketColumns3(ColumnsBuilder table)
            {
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

            /// <summary>
            /// Same key as DefineBucketKey12 under its own name, so each table gets a distinct
            /// constraint name.
            /// </summary>
            internal void DefineBucketKey13(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets13", x => x.Id);
            }
        }
    }
}
