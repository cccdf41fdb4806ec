/*
 * Defines the column layout and primary key of a PostgreSQL job-queue table for an EF Core
 * migration. Two builder methods each return the same ten column definitions packed into a
 * JobQueueColumns tuple, which is the shape EF Core's CreateTable columns lambda produces, as the
 * CreateTableBuilder<JobQueueColumns> parameter shows. AddPrimaryKey3 then takes that table
 * builder and keys it on the tuple's Id property. The alias below fixes the tuple to exactly ten
 * AddColumnOperation builders, so each constructor call must pass ten, in order.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using JobQueueColumns = global::ColumnBuilderTuple<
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

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds the column definitions from the ColumnsBuilder that CreateTable supplies;
            /// nothing reaches the database until the migration runs.
            /// </summary>
            internal JobQueueColumns CreateJobQueueColumns2(ColumnsBuilder table)
            {
                // Argument order is the column mapping, so swapping two lines swaps two column
                // definitions. The first column is a non-null bigint with identity-by-default, so
                // PostgreSQL fills it on insert but still accepts explicit values. Each maxLength
                // matches the varchar size in its type string, and the two must change together;
                // the text columns have no length limit.
                return new JobQueueColumns(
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
            /// Use this only with a table built from one of these column methods, because the key
            /// column is picked through the tuple's Id property.
            /// </summary>
            internal void AddPrimaryKey3(CreateTableBuilder<JobQueueColumns> table)
            {
                // The lambda only selects the key column; the constraint takes the name given as
                // the first argument.
                table.PrimaryKey("PK_AppJobQueues23", x => x.Id);
            }

            /// <summary>
            /// Returns the same ten definitions as CreateJobQueueColumns2, position for position,
            /// so a table built from either method has identical columns and can use
            /// AddPrimaryKey3.
            /// </summary>
            internal JobQueueColumns CreateAppJobColumnsAlt(ColumnsBuilder table)
            {
                // The last three columns are a non-null integer and two non-null booleans with no
                // default set here, so inserts must supply values for them.
                return new JobQueueColumns(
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
        }
    }
}
