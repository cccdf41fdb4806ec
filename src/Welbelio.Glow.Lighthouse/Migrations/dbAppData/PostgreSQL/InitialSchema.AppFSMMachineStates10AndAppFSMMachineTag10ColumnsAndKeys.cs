/*
 * Supplies the key and constraint steps for two tables in the initial PostgreSQL migration. The
 * state table gets a single-column key and a cascading link to AppFSMMachines10. The tag link
 * table gets a two-column key and cascading links to both AppFSMMachines10 and AppFSMBucketTags10.
 * DefineStateColumns builds a three-column row whose generic type matches the one
 * BuildMachineTagTable takes.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using System;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesTable2(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // Each state row is identified by Id alone.
                table.PrimaryKey("PK_AppFSMMachineStates10", x => x.Id);
                // Deleting a row in AppFSMMachines10 also deletes every state row whose FSMId
                // points at it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates10_AppFSMMachines10_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines10",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineStateColumns(ColumnsBuilder table)
            {
                // The first two columns (uuid, bigint) are required; the third is nullable text
                // capped at 16384 characters. Argument order decides which row member each column
                // backs.
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagTable(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The composite key lets a given FSMId and TagId pair appear only once, so a
                // duplicate link is rejected.
                table.PrimaryKey("PK_AppFSMMachineTag10", x => new { x.FSMId, x.TagId });
                // Deleting a tag in AppFSMBucketTags10 removes its link rows, so no link is left
                // pointing at a missing tag.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag10_AppFSMBucketTags10_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags10",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine likewise removes its link rows; together with the tag
                // constraint, either side's deletion clears the pair.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag10_AppFSMMachines10_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines10",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
