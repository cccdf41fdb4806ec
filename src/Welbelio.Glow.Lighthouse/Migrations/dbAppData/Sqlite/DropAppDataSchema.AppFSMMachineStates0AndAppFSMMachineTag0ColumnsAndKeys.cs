/*
 * Declares the columns and keys for two SQLite tables created in a migration. One table is keyed
 * by Id and linked to AppFSMMachines0. The other is keyed by the pair (FSMId, TagId) and linked to
 * both AppFSMMachines0 and AppFSMBucketTags0. The key and foreign-key lambdas pick columns from
 * the row object that the columns builder produced.
 */
#pragma warning disable CC007, CC008

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesTable(CreateTableBuilder<MachineStateRow<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                // The primary key and foreign key both read properties of the row type, so that
                // row must expose Id and FSMId.
                table.PrimaryKey("PK_AppFSMMachineStates0", x => x.Id);
                // With cascade, deleting a machine in AppFSMMachines0 also deletes its rows here.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates0_AppFSMMachines0_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines0",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnOperation, ColumnOperation, ColumnOperation> AddMachineStateColumns(ColumnsBuilder table)
            {
                // On SQLite, a Guid is stored as TEXT and a long as INTEGER, and neither may be
                // NULL.
                var guidColumn = table.Column<Guid>(type: "TEXT", nullable: false);
                var integerColumn = table.Column<long>(type: "INTEGER", nullable: false);
                // The third column is the only nullable one and is capped at 16384 characters.
                return new MachineTagRow<ColumnOperation, ColumnOperation, ColumnOperation>(
                    guidColumn,
                    integerColumn,
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagsTable(CreateTableBuilder<MachineTagRow<ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                // The composite key allows each FSMId and TagId pair at most once.
                table.PrimaryKey("PK_AppFSMMachineTag0", x => new MachineTagKey<ColumnOperation, ColumnOperation>(x.FSMId, x.TagId));
                // Deleting a tag in AppFSMBucketTags0 also removes its link rows here.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag0_AppFSMBucketTags0_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags0",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine also removes all of its tag links.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag0_AppFSMMachines0_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines0",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
