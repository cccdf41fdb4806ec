/*
 * Builds the shared column layout for two PostgreSQL job queue tables in the initial schema
 * migration, along with their primary keys. CreateJobQueueColumns adds ten columns through the
 * given ColumnsBuilder and returns their builders in one JobQueueColumns tuple. The two Configure
 * methods take the table builder typed on that tuple and declare a key on its Id column, each
 * under its own constraint name.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using JobQueueColumns = ColumnBuilderTuple<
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

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureJobQueues10(CreateTableBuilder<JobQueueColumns> table)
            {
                // PostgreSQL backs the key with an index of the same name, and index names must be
                // unique within a schema, so each table needs a distinct key name.
                table.PrimaryKey("PK_AppJobQueues10", x => x.Id);
            }

            internal JobQueueColumns CreateJobQueueColumns(ColumnsBuilder table)
            {
                // Under IdentityByDefault, PostgreSQL generates Id only when an insert omits it,
                // so explicit ids are still accepted.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                var jobName = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var jobUnit = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                var cron = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true);
                var parentSerial = table.Column<long>(type: "bigint", nullable: true);
                var metadataJson = table.Column<string>(type: "text", nullable: true);
                var settingsJson = table.Column<string>(type: "text", nullable: true);
                // These three are non-null with no default set here, so each insert must supply
                // them.
                var timeout = table.Column<int>(type: "integer", nullable: false);
                var autoStart = table.Column<bool>(type: "boolean", nullable: false);
                var enabled = table.Column<bool>(type: "boolean", nullable: false);

                // All ten builders share one type, so swapping two arguments still compiles but
                // misassigns columns.
                return new JobQueueColumns(id, jobName, jobUnit, cron, parentSerial, metadataJson, settingsJson, timeout, autoStart, enabled);
            }

            internal void ConfigureJobQueues11(CreateTableBuilder<JobQueueColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueues11", x => x.Id);
            }
        }
    }
}
