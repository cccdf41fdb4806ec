#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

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
            /// <summary>
            /// Deleting a machine also removes every state row that points to it through FSMId.
            /// </summary>
            internal void DefineMachineStatesTable(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates39", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates39_AppFSMMachines39_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// char(36) holds a Guid in its 36-character text form, which needs only ASCII; the
            /// nullable text column uses utf8mb4 so it can store any Unicode character.
            /// </summary>
            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineStateColumns4(ColumnsBuilder table)
            {
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void DefineMachineTagTable(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key pairs FSMId with TagId, so a tag links to a given machine at most once;
                // inserting the same pair again fails.
                table.PrimaryKey("PK_AppFSMMachineTag39", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // Both links cascade, so deleting either the tag or the machine also removes the
                // row linking them.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag39_AppFSMBucketTags39_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag39_AppFSMMachines39_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
