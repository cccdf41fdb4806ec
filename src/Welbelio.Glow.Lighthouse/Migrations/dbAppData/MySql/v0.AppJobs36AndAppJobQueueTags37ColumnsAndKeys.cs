/*
 * Defines part of an Entity Framework Core migration for MySQL: column definitions and key
 * constraints for two job-related tables. The define method builds four column builders and packs
 * them into an AppJobQueueTagColumns object. A CreateTableBuilder typed on that same column type
 * lets the key lambdas pick members such as Id and QueueId. Each build method adds a primary key
 * plus a cascading foreign key to a queue table.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using AppJobColumns = global::OperationBuilderTuple4<
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;
    using AppJobQueueTagColumns = global::OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;

    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildAppJobsTable6(CreateTableBuilder<AppJobColumns> table)
            {
                // The PK name string is the constraint name the database stores, so renaming it
                // here changes the schema.
                table.PrimaryKey("PK_AppJobs36", x => x.Id);
                // With Cascade, deleting a row in AppJobQueues36 also deletes its AppJobs36 rows,
                // and every QueueId must match an existing queue Id.
                table.ForeignKey(
                    name: "FK_AppJobs36_AppJobQueues36_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal AppJobQueueTagColumns DefineAppJobColumns7(ColumnsBuilder table)
            {
                // The identity strategy makes MySQL generate Id on insert, so inserts need not
                // supply it.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                var queueId = table.Column<long>(type: "bigint", nullable: false);
                // Both text columns are nullable TEXT with maxLength 16384 and the utf8mb4
                // character set, which stores four-byte characters.
                var firstText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var secondText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                // The four builders are passed in the order they were declared: id, queueId, then
                // the two text columns.
                return new AppJobQueueTagColumns(id, queueId, firstText, secondText);
            }

            internal void BuildAppJobQueueTagsTable8(CreateTableBuilder<AppJobQueueTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags37", x => x.Id);
                // Same cascade rule: removing a row in AppJobQueues37 removes its
                // AppJobQueueTags37 rows.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags37_AppJobQueues37_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
