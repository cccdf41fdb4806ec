/*
 * Supplies the key and foreign-key constraints, plus a three-column definition, that a migration
 * applies when it builds two FSM tables through CreateTableBuilder and ColumnsBuilder. The column
 * method returns a row of column builders, and the constraint lambdas select columns by the row's
 * properties. That row must therefore exist before these constraint calls run. Every foreign key
 * here cascades on delete, so removing a referenced row also removes the rows that point to it.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

#pragma warning disable CS8625

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Keys the states table on Id and ties FSMId to AppFSMMachines40, so deleting a
            /// machine also deletes its states.
            /// </summary>
            internal void CreateMachineStatesTable7(CreateTableBuilder<MachineStateRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates40", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates40_AppFSMMachines40_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds three columns in order: a required uniqueidentifier, a required bigint and an
            /// optional string. The string passes a maxLength of 16384 alongside the explicit
            /// nvarchar(max) store type.
            /// </summary>
            internal MachineTagRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineMachineStateColumns16(ColumnsBuilder table)
            {
                return new MachineTagRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void CreateMachineTagTable6(CreateTableBuilder<MachineTagRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                // The composite key over FSMId and TagId lets each tag be linked to a given
                // machine at most once.
                table.PrimaryKey("PK_AppFSMMachineTag40", x => new MachineTagKey<AddColumnBuilder, AddColumnBuilder>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag40_AppFSMBucketTags40_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Both foreign keys cascade, so deleting either a bucket tag or a machine removes
                // its link rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag40_AppFSMMachines40_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
