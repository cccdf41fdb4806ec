/*
 * Sets up keys and columns for two PostgreSQL tables in the initial schema: machine states and the
 * machine-to-tag link table. The key methods take the builder that a CreateTable constraints
 * callback receives, typed by the row of column builders the table was created with. The column
 * method builds such a row.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
  /// <inheritdoc />
  public partial class InitialSchema : Migration
  {
    private sealed partial class ColumnDefinitions
    {
      internal void AddMachineStatesKeys(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
      {
        table.PrimaryKey("PK_AppFSMMachineStates31", x => x.Id);
        // Cascade delete means removing a machine row also removes every state row whose FSMId
        // points to it.
        table.ForeignKey(
                  name: "FK_AppFSMMachineStates31_AppFSMMachines31_FSMId",
                  column: x => x.FSMId,
                  principalTable: "AppFSMMachines31",
                  principalColumn: "Id",
                  onDelete: ReferentialAction.Cascade);
      }

      internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> CreateMachineStateColumns(ColumnsBuilder table)
      {
        // Yields three columns: a non-null uuid, a non-null bigint and a nullable string of up to
        // 16384 characters, passed to the row constructor in that order.
        return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
            table.Column<Guid>(type: "uuid", nullable: false),
            table.Column<long>(type: "bigint", nullable: false),
            table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
      }

      internal void AddMachineTagKeys4(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
      {
        // The composite key lets each machine-tag pair appear at most once, while one machine may
        // still carry many tags.
        table.PrimaryKey("PK_AppFSMMachineTag31", x => new { x.FSMId, x.TagId });
        // With both foreign keys cascading, deleting either the bucket tag or the machine removes
        // the link row.
        table.ForeignKey(
                  name: "FK_AppFSMMachineTag31_AppFSMBucketTags31_TagId",
                  column: x => x.TagId,
                  principalTable: "AppFSMBucketTags31",
                  principalColumn: "Id",
                  onDelete: ReferentialAction.Cascade);
        table.ForeignKey(
                  name: "FK_AppFSMMachineTag31_AppFSMMachines31_FSMId",
                  column: x => x.FSMId,
                  principalTable: "AppFSMMachines31",
                  principalColumn: "Id",
                  onDelete: ReferentialAction.Cascade);
      }
    }
  }
}
