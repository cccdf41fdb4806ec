/*
 * Entity Framework Core migration helpers that define the columns and keys of the
 * AppFSMMachineStates37 and AppFSMMachineTag37 tables on SQL Server. Each table's create callback
 * receives the row object built by a column-definition method, and its key and foreign-key lambdas
 * select columns from that row.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Keys the state table on Id and ties each state to its owning machine through FSMId.
            /// </summary>
            internal void CreateMachineStatesTable6(CreateTableBuilder<MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates37", x => x.Id);
                // With cascade delete, deleting a row in AppFSMMachines37 also deletes all states
                // that reference it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates37_AppFSMMachines37_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the three tag-table columns in order: a required Guid, a required bigint and
            /// an optional nvarchar(max) string.
            /// </summary>
            internal MachineTagRow<ColumnOp, ColumnOp, ColumnOp> DefineTagColumns8(ColumnsBuilder table)
            {
                return new MachineTagRow<ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Sets up the join table between machines and bucket tags.
            /// </summary>
            internal void CreateMachineTagTable5(CreateTableBuilder<MachineTagRow<ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The composite key allows one row per machine-and-tag pair, so a tag cannot be
                // linked to the same machine twice.
                table.PrimaryKey("PK_AppFSMMachineTag37", x => new MachineTagKey<ColumnOp, ColumnOp>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag37_AppFSMBucketTags37_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Both foreign keys cascade, so deleting either the machine or the bucket tag
                // removes the link row.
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
