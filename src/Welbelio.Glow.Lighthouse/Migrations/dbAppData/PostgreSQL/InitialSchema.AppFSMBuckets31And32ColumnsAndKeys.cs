/*
 * Defines shared pieces of the initial PostgreSQL schema migration for two tables, AppFSMBuckets31
 * and AppFSMBuckets32. One method builds a fixed set of eleven column builders, and two methods
 * put a primary key on the Id member of that column set. EF Core's CreateTable calls the column
 * factory first and then passes its result to the constraints callback.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using BucketColumns = global::OperationBuilderTuple2<
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>>;

    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigurePrimaryKeyBucket31(CreateTableBuilder<BucketColumns> table)
            {
                // x.Id picks a single column from the tuple, so the key covers only that column.
                table.PrimaryKey("PK_AppFSMBuckets31", x => x.Id);
            }

            internal BucketColumns DefineBucketColumns5(ColumnsBuilder table)
            {
                // The first argument is a non-null bigint with identity-by-default, so PostgreSQL
                // fills it when an insert omits it but still accepts explicit values. The order of
                // the arguments sets which tuple member maps to which column.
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

            internal void ConfigurePrimaryKeyBucket32(CreateTableBuilder<BucketColumns> table)
            {
                // The constraint name differs from the table 31 key because PostgreSQL backs each
                // primary key with an index, and index names must be unique within a schema.
                table.PrimaryKey("PK_AppFSMBuckets32", x => x.Id);
            }
        }
    }
}
