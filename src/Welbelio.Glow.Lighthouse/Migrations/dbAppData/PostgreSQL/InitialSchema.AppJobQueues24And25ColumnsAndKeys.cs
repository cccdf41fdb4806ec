/*
 * Builds part of the initial PostgreSQL schema for two job-queue tables. DefineColumns10 makes one
 * set of ten column definitions, and the two Build methods key each table on the Id of that set.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using AppJobQueueColumns = global::ColumnBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;

    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildAppJobQueues24(CreateTableBuilder<AppJobQueueColumns> table)
            {
                // The key name carries the table number because PostgreSQL names the key's index
                // after it, and index names must be unique per schema.
                table.PrimaryKey("PK_AppJobQueues24", x => x.Id);
            }

            internal AppJobQueueColumns DefineColumns10(ColumnsBuilder table)
            {
                // The tuple's slots are filled in this order, so reordering the builders changes
                // which definition each slot holds. The first column is an identity that
                // PostgreSQL fills when an insert omits it. Only the integer and the two booleans
                // are also required.
                return new AppJobQueueColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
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

            internal void BuildAppJobQueues25(CreateTableBuilder<AppJobQueueColumns> table)
            {
                // Same shape as the 24 key, named for its own table.
                table.PrimaryKey("PK_AppJobQueues25", x => x.Id);
            }
        }
    }
}
