/*
 * Defines part of the initial PostgreSQL schema migration for two tables: the machine-state
 * table's primary key and its cascading link to the machine table, plus the machine-tag link
 * table's columns, composite key and links to both machines and bucket tags. The column method
 * returns the same row type that the tag-table builder method takes, so the key lambdas there
 * select from the columns built by that method.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using MachineStateColumns = global::MachineStateRow<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>;
    using MachineTagColumns = global::MachineTagRow<ColumnOperation, ColumnOperation, ColumnOperation>;
    using MachineTagPrimaryKey = global::MachineTagKey<ColumnOperation, ColumnOperation>;

    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Receives the builder for the state table; each lambda picks a column from the row
            /// object the table was created with.
            /// </summary>
            internal void BuildMachineStatesTable6(CreateTableBuilder<MachineStateColumns> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates21", x => x.Id);
                // Cascade means deleting a row in AppFSMMachines21 also deletes every state row
                // whose FSMId points to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates21_AppFSMMachines21_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines21",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds three columns in this order: a non-null uuid, a non-null bigint and a
            /// nullable string of at most 16384 characters.
            /// </summary>
            internal MachineTagColumns DefineMachineStateColumns7(ColumnsBuilder table)
            {
                return new MachineTagColumns(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagTable6(CreateTableBuilder<MachineTagColumns> table)
            {
                // The key spans both columns, so one tag can link to one machine only once;
                // inserting the same (FSMId, TagId) pair again is rejected.
                table.PrimaryKey("PK_AppFSMMachineTag21", x => new MachineTagPrimaryKey(x.FSMId, x.TagId));
                // Deleting a bucket tag removes its link rows but leaves the machines.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag21_AppFSMBucketTags21_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags21",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine removes its link rows but leaves the bucket tags.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag21_AppFSMMachines21_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines21",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
