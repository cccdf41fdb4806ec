/*
 * Defines the columns and key constraints for two PostgreSQL tables in an EF Core migration. The
 * signatures match EF Core's CreateTable callbacks: a column factory builds a ColumnsBuilder
 * result, and a constraint callback receives a CreateTableBuilder typed on that same result. The
 * key lambdas pick columns from that typed result.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using AppJobColumns = global::OperationBuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;
    using AppJobQueueTagColumns = global::OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;

    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The AppJobColumns result carries thirty column builders, but only Id and QueueId are
            /// needed for the keys here.
            /// </summary>
            internal void CreateAppJobsTable17(CreateTableBuilder<AppJobColumns> table)
            {
                table.PrimaryKey("PK_AppJobs41", x => x.Id);
                // With Cascade, deleting a row in AppJobQueues41 also deletes every AppJobs41 row
                // whose QueueId points to it.
                table.ForeignKey(
                    name: "FK_AppJobs41_AppJobQueues41_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the four-column set whose type the AppJobQueueTags42 constraint method below
            /// expects.
            /// </summary>
            internal AppJobQueueTagColumns AddJobColumns2(ColumnsBuilder table)
            {
                // IdentityByDefaultColumn makes PostgreSQL generate the id when an insert omits
                // it, while still accepting an explicit value.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                var queueId = table.Column<long>(type: "bigint", nullable: false);
                // maxLength equals the 16384 in the store type, so the model's length limit and
                // the database column agree; null is allowed.
                var firstText = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                var secondText = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                // The constraint method reads Id and QueueId from this object, so id and queueId
                // must end up in those members.
                return new AppJobQueueTagColumns(id, queueId, firstText, secondText);
            }

            internal void CreateAppJobQueueTagsTable16(CreateTableBuilder<AppJobQueueTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags42", x => x.Id);
                // With Cascade, removing a queue in AppJobQueues42 removes its tag rows.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags42_AppJobQueues42_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
