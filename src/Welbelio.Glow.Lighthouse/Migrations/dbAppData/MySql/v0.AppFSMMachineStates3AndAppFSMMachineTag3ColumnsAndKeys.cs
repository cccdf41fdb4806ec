using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureMachineStatesTable3(CreateTableBuilder<MachineStateRow<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates3", x => x.Id);
                // Deleting a machine also deletes all of its states.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates3_AppFSMMachines3_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines3",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineMachineStateColumns7(ColumnsBuilder table)
            {
                // Arguments are positional and must follow the MachineTagRow constructor's
                // parameter order, or column types land on the wrong properties. The Guid is
                // stored as 36 ASCII characters, and the nullable text column holds up to 16384
                // characters in utf8mb4.
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void ConfigureMachineTagsTable3(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // Composite key, so each machine carries a given tag at most once; inserting the
                // same FSMId and TagId pair twice fails.
                table.PrimaryKey("PK_AppFSMMachineTag3", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // Both links cascade, so deleting either the bucket tag or the machine removes the
                // tag rows that point to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag3_AppFSMBucketTags3_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags3",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag3_AppFSMMachines3_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines3",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
