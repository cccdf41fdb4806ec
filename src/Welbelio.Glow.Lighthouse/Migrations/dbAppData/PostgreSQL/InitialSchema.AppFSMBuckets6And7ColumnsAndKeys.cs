/*
 * Supplies column and primary-key definitions for an EF Core PostgreSQL migration that creates
 * bucket tables. BuildBucketColumns7 packs eleven column builders into one tuple for a CreateTable
 * columns callback. The AddBucketPrimaryKey methods take the resulting table builder in the
 * constraints callback and key the table on the tuple's Id.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using BucketColumns = global::OperationBuilderTuple2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The key name becomes the database constraint name, so each table gets its own name,
            /// such as PK_AppFSMBuckets6 here and PK_AppFSMBuckets7 below.
            /// </summary>
            internal void AddBucketPrimaryKey6(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets6", x => x.Id);
            }

            internal BucketColumns BuildBucketColumns7(ColumnsBuilder table)
            {
                // Arguments are positional, so their order decides which tuple member each column
                // becomes. The first is a non-null bigint identity by default, which PostgreSQL
                // fills unless an insert gives a value. Each string column states its length in
                // both the type and maxLength, so change both together.
                return new BucketColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "text", nullable: true),
                    table.Column<string>(type: "text", nullable: true),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<bool>(type: "boolean", nullable: false),
                    table.Column<bool>(type: "boolean", nullable: false));
            }

            internal void AddBucketPrimaryKey7(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets7", x => x.Id);
            }
        }
    }
}
