/*
 * Supplies PostgreSQL create-table steps for two tables in the initial schema: the keys of
 * AppJobs17, and both the columns and keys of AppJobQueueTags18. A column method such as
 * DefineJobColumns2 builds a typed column bundle, and the matching Build method then picks key
 * columns from that bundle by property.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using AppJobs17Columns = global::OperationBuilderTuple4<
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;
    using AppJobQueueTags18Columns = global::OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;

    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds only keys to AppJobs17, so its column bundle must expose Id and QueueId
            /// properties for these lambdas to compile.
            /// </summary>
            internal void BuildAppJobs17Table(CreateTableBuilder<AppJobs17Columns> table)
            {
                table.PrimaryKey(
                    "PK_AppJobs17",
                    x => x.Id
                );
                // Deleting an AppJobQueues17 row also deletes every AppJobs17 row whose QueueId
                // points at it, while changing a referenced queue Id is rejected as long as jobs
                // still refer to it.
                table.ForeignKey(
                    "FK_AppJobs17_AppJobQueues17_QueueId",
                    x => x.QueueId,
                    "AppJobQueues17",
                    "Id",
                    principalSchema : null,
                    onUpdate : ReferentialAction.NoAction,
                    onDelete : ReferentialAction.Cascade);
            }

            /// <summary>
            /// The first column is an identity-by-default bigint, so PostgreSQL fills it from a
            /// sequence when an insert omits it but still accepts an explicit value. Both text
            /// columns are nullable and limited to 16384 characters.
            /// </summary>
            internal AppJobQueueTags18Columns DefineJobColumns2(ColumnsBuilder table)
            =>
                new AppJobQueueTags18Columns
                (
                    table.Column<long>(type : "bigint", nullable : false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type : "bigint", nullable : false),
                    table.Column<string>(type : "character varying(16384)", maxLength : 16384, nullable : true),
                    table.Column<string>(type : "character varying(16384)", maxLength : 16384, nullable : true)
                );

            internal void BuildAppJobQueueTags18Table(CreateTableBuilder<AppJobQueueTags18Columns> table)
            {
                table.PrimaryKey(
                    "PK_AppJobQueueTags18",
                    x => x.Id
                );
                // Tag rows refer to AppJobQueues18 rather than AppJobQueues17, and they are
                // deleted along with their queue.
                table.ForeignKey(
                    "FK_AppJobQueueTags18_AppJobQueues18_QueueId", 
                    x => x.QueueId, 
                    "AppJobQueues18", 
                    "Id", 
                    principalSchema : null, 
                    onUpdate : ReferentialAction.NoAction, 
                    onDelete : ReferentialAction.Cascade);
            }
        }
    }
}
