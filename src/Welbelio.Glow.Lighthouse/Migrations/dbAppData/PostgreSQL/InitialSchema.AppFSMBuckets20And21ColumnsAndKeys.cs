/*
 * Supplies the column shape and primary-key setup for the AppFSMBuckets20 and AppFSMBuckets21
 * tables, as part of the initial PostgreSQL schema migration. A create-table call gets its eleven
 * columns as one BucketColumns tuple from the column factory. It then passes its typed table
 * builder to a key method, which picks the tuple's Id member as the key.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using BucketColumns = global::OperationBuilderTuple2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Takes a builder typed on the same BucketColumns tuple, so the key selector works on
            /// whatever columns the factory produced.
            /// </summary>
            internal void ConfigureBucketPrimaryKey20(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets20", x => x.Id);
            }

            internal BucketColumns CreateBucketColumns20(ColumnsBuilder table)
            {
                // Argument order fixes each column's tuple slot. The first column is a non-null
                // bigint that PostgreSQL fills as an identity column when no value is supplied.
                // Three strings are capped at 1024 characters, one at 4096, and both text columns
                // are unbounded.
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

            /// <summary>
            /// Differs from the table 20 version only in the constraint name, which must stay
            /// unique because PostgreSQL names the key's index after it within the schema.
            /// </summary>
            internal void ConfigureBucketPrimaryKey21(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets21", x => x.Id);
            }
        }
    }
}
