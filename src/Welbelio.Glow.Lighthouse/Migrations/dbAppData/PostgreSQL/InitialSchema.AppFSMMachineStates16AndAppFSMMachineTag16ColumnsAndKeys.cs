/*
 * Declares the keys, foreign keys and some column shapes for the AppFSMMachineStates16 and
 * AppFSMMachineTag16 tables in this PostgreSQL migration. The column method returns a three-column
 * row object, and each table method receives a table builder typed over such row objects and adds
 * constraints by selecting row members in lambdas. Both tables point at AppFSMMachines16 through
 * FSMId, so deleting a machine row cascades into both.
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
            internal void CreateMachineStatesTable3(
                CreateTableBuilder<MachineStateRow<
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates16", x => x.Id);
                // Cascade means removing an AppFSMMachines16 row also removes every state row
                // whose FSMId matches it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates16_AppFSMMachines16_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineMachineStateColumns3(ColumnsBuilder table)
            {
                // Columns are created in constructor order: a required uuid, a required bigint,
                // then a nullable string limited to 16384 characters, which maps to character
                // varying(16384).
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void CreateMachineTagsTable(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key is composite, so each (FSMId, TagId) pair can occur only once, while one
                // machine may carry many tags.
                table.PrimaryKey("PK_AppFSMMachineTag16", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // Deleting a bucket tag cascades here and removes its links to machines.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag16_AppFSMBucketTags16_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag16_AppFSMMachines16_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
