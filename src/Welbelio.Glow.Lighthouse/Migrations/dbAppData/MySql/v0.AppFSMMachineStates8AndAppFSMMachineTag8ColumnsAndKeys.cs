using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Pomelo.EntityFrameworkCore.MySql.Metadata;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesTable13(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates8", x => x.Id);
                // Deleting a machine also deletes all of its state rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates8_AppFSMMachines8_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines8",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// char(36) fits the hyphenated text form of a Guid, and the ASCII collation matches
            /// those characters. The utf8mb4 charset lets the optional text hold four-byte
            /// characters.
            /// </summary>
            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineTableColumns3(ColumnsBuilder table)
            {
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void BuildMachineTagTable8(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The primary key is the (FSMId, TagId) pair, so a machine can hold a given tag
                // only once and a repeated pair is rejected.
                table.PrimaryKey("PK_AppFSMMachineTag8", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag8_AppFSMBucketTags8_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags8",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // With both foreign keys cascading, deleting either the machine or the tag removes
                // the link row, so no link outlives one of its ends.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag8_AppFSMMachines8_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines8",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
