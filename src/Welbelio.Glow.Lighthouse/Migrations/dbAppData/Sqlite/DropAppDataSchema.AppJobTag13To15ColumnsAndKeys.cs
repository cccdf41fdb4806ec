/*
 * Builds the columns and constraints for three numbered versions (13, 14, 15) of a SQLite link
 * table between jobs and tags. A Define method returns the three column builders as a triple. A
 * Create method then takes a table builder over that triple and declares a composite key and two
 * cascading foreign keys from its JobId and TagId members. Each version's suffix runs through all
 * its names, so each table links only to principal tables with the same number.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

public partial class DropAppDataSchema : Migration
{
  private sealed partial class ColumnDefinitions
  {
    /// <summary>
    /// Only declares constraints; the columns come from the triple that was passed in, so that
    /// triple must expose JobId and TagId members.
    /// </summary>
    internal void CreateJobTagTable13(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
    {
      // The key covers both columns, so each job and tag pair can appear only once, while one job
      // may still carry many tags.
      table.PrimaryKey("PK_AppJobTag13", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
      // With cascade, deleting a row in AppJobQueueTags13 also deletes every link row that points
      // to it; the job foreign key below does the same for AppJobs13.
      table.ForeignKey(
              name: "FK_AppJobTag13_AppJobQueueTags13_TagId",
              column: x => x.TagId,
              principalTable: "AppJobQueueTags13",
              principalColumn: "Id",
              onDelete: ReferentialAction.Cascade);
      table.ForeignKey(
              name: "FK_AppJobTag13_AppJobs13_JobId",
              column: x => x.JobId,
              principalTable: "AppJobs13",
              principalColumn: "Id",
              onDelete: ReferentialAction.Cascade);
    }

    internal OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineJobTagColumns13(ColumnsBuilder table)
    {
      // The triple's order is fixed: a non-null Guid stored as TEXT, a non-null long stored as
      // INTEGER, then a nullable string. SQLite does not enforce the 16384 length on TEXT, so the
      // database itself won't reject longer values.
      return new OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
          table.Column<Guid>(type: "TEXT", nullable: false),
          table.Column<long>(type: "INTEGER", nullable: false),
          table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
    }

    /// <summary>
    /// Same shape as version 13, with every constraint and principal table name switched to the 14
    /// suffix.
    /// </summary>
    internal void CreateJobTagTable14(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
    {
      table.PrimaryKey("PK_AppJobTag14", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
      table.ForeignKey(
              name: "FK_AppJobTag14_AppJobQueueTags14_TagId",
              column: x => x.TagId,
              principalTable: "AppJobQueueTags14",
              principalColumn: "Id",
              onDelete: ReferentialAction.Cascade);
      table.ForeignKey(
              name: "FK_AppJobTag14_AppJobs14_JobId",
              column: x => x.JobId,
              principalTable: "AppJobs14",
              principalColumn: "Id",
              onDelete: ReferentialAction.Cascade);
    }

    /// <summary>
    /// Defines the same columns as version 13 in a separate method, so editing one leaves the other
    /// unchanged.
    /// </summary>
    internal OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineJobTagColumns14(ColumnsBuilder table)
    {
      return new OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
          table.Column<Guid>(type: "TEXT", nullable: false),
          table.Column<long>(type: "INTEGER", nullable: false),
          table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
    }

    /// <summary>
    /// Version 15 follows the same pattern, with keys and links only to AppJobs15 and
    /// AppJobQueueTags15.
    /// </summary>
    internal void CreateJobTagTable15(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
    {
      table.PrimaryKey("PK_AppJobTag15", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
      table.ForeignKey(
              name: "FK_AppJobTag15_AppJobQueueTags15_TagId",
              column: x => x.TagId,
              principalTable: "AppJobQueueTags15",
              principalColumn: "Id",
              onDelete: ReferentialAction.Cascade);
      table.ForeignKey(
              name: "FK_AppJobTag15_AppJobs15_JobId",
              column: x => x.JobId,
              principalTable: "AppJobs15",
              principalColumn: "Id",
              onDelete: ReferentialAction.Cascade);
    }
  }
}
