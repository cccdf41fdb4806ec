/*
 * Supplies pieces of an Entity Framework Core migration for SQLite: two methods add a primary key
 * and a cascading foreign key to a table being created, and one builds a set of four columns. The
 * key methods take the CreateTableBuilder that CreateTable hands to its constraints callback, so
 * they fit that callback once the table's columns are defined.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

public partial class DropAppDataSchema : Migration
{
    sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Makes Id the primary key and ties QueueId to AppJobQueues6.Id. Because the action is
        /// Cascade, deleting a queue row also deletes its job rows. The selectors read properties
        /// of the thirty-column tuple, so they must name members that object exposes.
        /// </summary>
        internal void CreateAppJobsTable15(CreateTableBuilder<OperationBuilderTuple4<OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>>> table) { table.PrimaryKey("PK_AppJobs6", p => p.Id); table.ForeignKey(name: "FK_AppJobs6_AppJobQueues6_QueueId", column: p => p.QueueId, principalTable: "AppJobQueues6", principalColumn: "Id", onDelete: ReferentialAction.Cascade); }
        /// <summary>
        /// Same pattern for the four-column tags table, except that the foreign key targets
        /// AppJobQueues7 rather than AppJobQueues6.
        /// </summary>
        internal void CreateAppJobQueueTagsTable15(CreateTableBuilder<OperationBuilderQuad2<OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>>> table) { table.PrimaryKey("PK_AppJobQueueTags7", p => p.Id); table.ForeignKey(name: "FK_AppJobQueueTags7_AppJobQueues7_QueueId", column: p => p.QueueId, principalTable: "AppJobQueues7", principalColumn: "Id", onDelete: ReferentialAction.Cascade); }
        /// <summary>
        /// Returns four column builders in order: an autoincrementing non-null integer, a non-null
        /// integer, and two nullable text columns capped at 16384 characters. Its result type
        /// matches what the tags-table method takes. SQLite accepts AUTOINCREMENT only on an
        /// INTEGER PRIMARY KEY, so the first column must end up as the key.
        /// </summary>
        internal OperationBuilderQuad2<OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>,OperationBuilder<AddColumnOperation>> BuildAppJobQueueColumns3(ColumnsBuilder table) => new(table.Column<long>(type: "INTEGER", nullable: false).Annotation("Sqlite:Autoincrement", true),table.Column<long>(type: "INTEGER", nullable: false),table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
    }
}
