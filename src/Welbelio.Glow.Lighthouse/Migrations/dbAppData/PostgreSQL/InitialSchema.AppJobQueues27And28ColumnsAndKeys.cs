/*
 * Describes two PostgreSQL job queue tables, AppJobQueues27 and AppJobQueues28, that share one
 * ten-column layout. DefineJobQueueColumns builds that layout as a JobQueueColumns tuple of EF
 * Core column builders, in the form EF Core's CreateTable takes for its columns argument. Each
 * CreateJobQueuesTable method has the form of a constraints callback and receives a builder typed
 * on that same tuple, so its key lambda can select the Id column.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using JobQueueColumns = ColumnBuilderTuple<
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
            /// <summary>
            /// Adds the primary key on the identity column, which also creates a unique index on
            /// it.
            /// </summary>
            internal void CreateJobQueuesTable27(CreateTableBuilder<JobQueueColumns> table)
            {
                // The constraint name must differ from AppJobQueues28's, because PostgreSQL gives
                // the key's backing index the same name and index names must be unique within a
                // schema.
                table.PrimaryKey("PK_AppJobQueues27", x => x.Id);
            }

            /// <summary>
            /// Both tables get their columns from this one method, so a change here alters both
            /// tables' layouts.
            /// </summary>
            internal JobQueueColumns DefineJobQueueColumns(ColumnsBuilder table)
            {
                // The first column is a non-null bigint identity; "by default" lets PostgreSQL
                // supply a value unless an insert provides one explicitly. The int column and both
                // boolean columns are non-null and have no default set here, so every insert must
                // give them values.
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

            internal void CreateJobQueuesTable28(CreateTableBuilder<JobQueueColumns> table)
            {
                // Same key rule as AppJobQueues27, with this table's own constraint name.
                table.PrimaryKey("PK_AppJobQueues28", x => x.Id);
            }
        }
    }
}
