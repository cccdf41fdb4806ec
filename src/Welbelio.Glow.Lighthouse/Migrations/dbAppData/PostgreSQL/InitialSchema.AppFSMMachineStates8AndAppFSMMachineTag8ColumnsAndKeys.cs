/*
 * Supplies pieces of an EF Core PostgreSQL migration for two tables. For AppFSMMachineStates8 it
 * sets the primary key and a cascading foreign key to AppFSMMachines8. For AppFSMMachineTag8 it
 * sets a composite key and cascading foreign keys to both parent tables. It also builds a
 * three-column row whose column builders the key and foreign-key lambdas refer to.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateMachineStatesTable11(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key covers Id alone, so each state row is identified independently of its
                // machine.
                table.PrimaryKey("PK_AppFSMMachineStates8", x => x.Id);
                // Cascade means deleting a row in AppFSMMachines8 also deletes every state row
                // whose FSMId points at it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates8_AppFSMMachines8_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines8",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// The three builders are passed by position, in this order: a required uuid, a
            /// required bigint, and an optional string capped at 16384 characters.
            /// </summary>
            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineStateColumns9(ColumnsBuilder table)
            {
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void CreateMachineTagTable8(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // Because the key is the (FSMId, TagId) pair, the same tag can be linked to a
                // given machine only once.
                table.PrimaryKey("PK_AppFSMMachineTag8", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // With cascades on both foreign keys, deleting either the bucket tag or the
                // machine removes the link row.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag8_AppFSMBucketTags8_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags8",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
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
