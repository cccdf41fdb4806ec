/*
 * Declares the SQLite columns, primary keys and foreign keys for the AppJobs2 and
 * AppJobQueueTags20 tables in the DropAppDataSchema migration. DefineAppJobQueueTagsColumns_66
 * builds the tag table's columns and returns them as one bundle. The two Configure methods take a
 * table builder typed over such a bundle and pick key columns through its Id and QueueId members.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureAppJobsTable_66(CreateTableBuilder<OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobs2", x => x.Id);
                // Cascade means deleting a row in AppJobQueues2 also deletes every AppJobs2 row
                // whose QueueId matches its Id.
                table.ForeignKey(
                    name: "FK_AppJobs2_AppJobQueues2_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues2",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineAppJobQueueTagsColumns_66(ColumnsBuilder table)
            {
                // In SQLite, AUTOINCREMENT on an INTEGER primary key keeps ids of deleted rows
                // from being reused.
                ColumnBuilder id = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                // Required, so every tag must name a queue; the foreign key on this column is set
                // in ConfigureAppJobQueueTagsTable_66.
                ColumnBuilder queueId = table.Column<long>(type: "INTEGER", nullable: false);
                // SQLite does not enforce the length of a TEXT column, so this limit only goes
                // into the model. Nullable, so a tag may leave this text empty.
                ColumnBuilder firstText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
                ColumnBuilder secondText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
                // The argument order decides which column the bundle's members give, so
                // ConfigureAppJobQueueTagsTable_66 depends on it.
                return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(id, queueId, firstText, secondText);
            }

            internal void ConfigureAppJobQueueTagsTable_66(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags20", x => x.Id);
                // Deleting an AppJobQueues20 row cascades to its tags.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags20_AppJobQueues20_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues20",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
