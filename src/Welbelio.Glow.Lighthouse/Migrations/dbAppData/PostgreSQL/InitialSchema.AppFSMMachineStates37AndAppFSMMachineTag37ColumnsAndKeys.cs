/*
 * Defines the column shape and the key and foreign-key constraints for two tables in the
 * PostgreSQL initial schema: machine states and the machine-to-tag link table. The constraint
 * methods pick columns through the properties of the row type carried by their table builder.
 */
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
            /// <summary>
            /// Deleting a row in AppFSMMachines37 cascades to every state row whose FSMId
            /// references it.
            /// </summary>
            internal void BuildMachineStatesTable12(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates37", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates37_AppFSMMachines37_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Despite its name, this returns the three-column row shape that
            /// BuildMachineTagTable10 constrains: a required uuid, a required bigint and an
            /// optional text column capped at 16384 characters.
            /// </summary>
            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildMachineStateColumns(ColumnsBuilder table)
            {
                // maxLength repeats the limit in the store type, so the model and the column agree
                // on 16384.
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagTable10(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The composite key lets each tag be attached to a given machine at most once,
                // while one tag can still link to many machines.
                table.PrimaryKey("PK_AppFSMMachineTag37", x => new { x.FSMId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag37_AppFSMBucketTags37_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Because both foreign keys cascade, a link row is removed when either its machine
                // or its tag is deleted.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag37_AppFSMMachines37_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
