/*
 * Defines parts of the PostgreSQL tables for the InitialSchema migration. One method creates three
 * column builders wrapped in a MachineTagRow. Two others take a CreateTableBuilder over a row type
 * and attach its primary key and cascading foreign keys. The key methods pick columns through the
 * row's Id, FSMId and TagId members, so the table's columns object must expose those members.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using Microsoft.EntityFrameworkCore.Migrations.Operations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
    using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void AddMachineStateKeys2(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates3", x => x.Id);
                // With cascade delete, removing a row from AppFSMMachines3 also removes every
                // state row whose FSMId points at it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates3_AppFSMMachines3_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines3",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the columns in this order: a required uuid, a required bigint, and an
            /// optional string of up to 16384 characters.
            /// </summary>
            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> AddMachineStateColumns3(ColumnsBuilder table)
            {
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void AddMachineTagKeys2(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The composite key over FSMId and TagId lets each machine link to a given tag at
                // most once.
                table.PrimaryKey("PK_AppFSMMachineTag3", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag3_AppFSMBucketTags3_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags3",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Both foreign keys cascade, so a link row is removed when either its machine or
                // its tag is deleted.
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
