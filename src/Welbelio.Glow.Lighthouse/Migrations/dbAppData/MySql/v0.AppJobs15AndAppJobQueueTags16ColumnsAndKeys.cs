using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
  using AppJobColumns = global::OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;
  using AppJobQueueTagColumns = global::OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

  /// <inheritdoc />
  public partial class v0 : Migration
  {
    private sealed partial class ColumnDefinitions
    {
      internal void ConfigureAppJobsTable(CreateTableBuilder<AppJobColumns> table)
      {
        table.PrimaryKey("PK_AppJobs15", x => x.Id);
        // Deleting a row in AppJobQueues15 also deletes its jobs, so a job never points to a
        // missing queue; AppJobQueues15 must exist before this key is created.
        table.ForeignKey(
            name: "FK_AppJobs15_AppJobQueues15_QueueId",
            column: x => x.QueueId,
            principalTable: "AppJobQueues15",
            principalColumn: "Id",
            onDelete: ReferentialAction.Cascade);
      }

      /// <summary>
      /// Builds the tag columns only; keys are added in ConfigureAppJobQueueTagsTable.
      /// </summary>
      internal AppJobQueueTagColumns DefineJobQueueColumns5(ColumnsBuilder table)
      {
        // Argument order fixes the column order: an identity bigint, a required bigint, then two
        // nullable utf8mb4 TEXT columns with a declared maxLength of 16384.
        return new AppJobQueueTagColumns(
            table.Column<long>(type: "bigint", nullable: false)
                .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
            table.Column<long>(type: "bigint", nullable: false),
            table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4"),
            table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4"));
      }

      internal void ConfigureAppJobQueueTagsTable(CreateTableBuilder<AppJobQueueTagColumns> table)
      {
        table.PrimaryKey("PK_AppJobQueueTags16", x => x.Id);
        // Cascade delete: removing a queue in AppJobQueues16 removes its tag rows along with it.
        table.ForeignKey(
            name: "FK_AppJobQueueTags16_AppJobQueues16_QueueId",
            column: x => x.QueueId,
            principalTable: "AppJobQueues16",
            principalColumn: "Id",
            onDelete: ReferentialAction.Cascade);
      }
    }
  }
}
