/*
 * Supplies the column layout and primary keys for two SQLite job-queue tables that share one
 * shape. AddJobQueueColumns2 builds ten column definitions and returns them as a single tuple. A
 * create-table call then passes that tuple, typed as JobQueueColumns, to BuildJobQueues40Table or
 * BuildJobQueues41Table, which adds the primary key on its Id member. The columns must be built
 * first, because the key lambda reads from that tuple.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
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

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
  /// <inheritdoc />
  public partial class DropAppDataSchema : Migration
  {
    private sealed partial class ColumnDefinitions
    {
      /// <summary>
      /// Uses the same tuple type as the 41 table, so both tables get an identical column set and
      /// differ only in the key constraint name.
      /// </summary>
      internal void BuildJobQueues40Table(CreateTableBuilder<JobQueueColumns> table)
      {
        table.PrimaryKey("PK_AppJobQueues40", x => x.Id);
      }

      /// <summary>
      /// Each call makes new builders on the given ColumnsBuilder, so calling it once per table
      /// gives each table its own columns.
      /// </summary>
      internal JobQueueColumns AddJobQueueColumns2(ColumnsBuilder table)
      {
        // The ten arguments go into the tuple in this order, so reordering them changes which
        // tuple member each column ends up in.
        return new JobQueueColumns(
            table.Column<long>(type: "INTEGER", nullable: false)
                .Annotation("Sqlite:Autoincrement", true),
            table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
            table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
            table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
            table.Column<long>(type: "INTEGER", nullable: true),
            table.Column<string>(type: "TEXT", nullable: true),
            table.Column<string>(type: "TEXT", nullable: true),
            table.Column<int>(type: "INTEGER", nullable: false),
            table.Column<bool>(type: "INTEGER", nullable: false),
            table.Column<bool>(type: "INTEGER", nullable: false));
      }

      /// <summary>
      /// Matches BuildJobQueues40Table except for the constraint name, which keeps each table's
      /// primary key separately named.
      /// </summary>
      internal void BuildJobQueues41Table(CreateTableBuilder<JobQueueColumns> table)
      {
        table.PrimaryKey("PK_AppJobQueues41", x => x.Id);
      }
    }
  }
}
