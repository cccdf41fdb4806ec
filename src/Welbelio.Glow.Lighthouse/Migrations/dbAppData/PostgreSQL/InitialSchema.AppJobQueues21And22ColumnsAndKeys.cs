/*
 * Sets up the columns and primary keys for two job queue tables in a PostgreSQL schema migration.
 * The alias names a tuple of ten add-column builders. DefineColumns9 returns that whole tuple in
 * one value, and both Build methods take a create-table builder typed by the same tuple. The key
 * calls can only run on a builder created from those columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using AppJobQueueColumns = ColumnBuilderTuple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildAppJobQueues21(CreateTableBuilder<AppJobQueueColumns> table)
            {
                // x is the tuple of column builders, and Id picks one of its slots as the table's
                // only key column.
                table.PrimaryKey("PK_AppJobQueues21", x => x.Id);
            }

            /// <summary>
            /// Each argument fills the tuple slot at the same position, so reordering the calls
            /// changes which column each slot refers to.
            /// </summary>
            internal AppJobQueueColumns DefineColumns9(ColumnsBuilder table)
            {
                // IdentityByDefaultColumn lets PostgreSQL generate the first column's value unless
                // an insert supplies one. Each maxLength matches its varchar size, and the last
                // three columns are non-nullable, so every insert must set them.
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

            /// <summary>
            /// This has the same shape as BuildAppJobQueues21, and only the constraint name
            /// differs.
            /// </summary>
            internal void BuildAppJobQueues22(CreateTableBuilder<AppJobQueueColumns> table)
            {
                // Keeping a separate name stops the two key constraints from clashing in one
                // schema.
                table.PrimaryKey("PK_AppJobQueues22", x => x.Id);
            }
        }
    }
}
