/*
 * Builds part of the initial PostgreSQL schema with EF Core migration builders, covering the
 * AppFSMMachineStates4 and AppFSMMachineTag4 tables. The states table gets a primary key and a
 * foreign key to its machine. BuildMachineStateColumns2 produces a MachineTagRow of column
 * builders, the same row type that CreateMachineTagTable5's builder is typed on.
 * CreateMachineTagTable5 then adds that table's composite key and two foreign keys.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Col = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateMachineStatesTable6(CreateTableBuilder<MachineStateRow<Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates4", x => x.Id);
                // Cascade delete means that removing a machine from AppFSMMachines4 also removes
                // its state rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates4_AppFSMMachines4_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines4",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<Col, Col, Col> BuildMachineStateColumns2(ColumnsBuilder table)
            {
                // Three columns in constructor order: a required uuid, a required bigint and a
                // nullable string of at most 16384 characters.
                return new MachineTagRow<Col, Col, Col>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void CreateMachineTagTable5(CreateTableBuilder<MachineTagRow<Col, Col, Col>> table)
            {
                // The composite key on FSMId and TagId lets each machine-tag pair appear only
                // once.
                table.PrimaryKey("PK_AppFSMMachineTag4", x => new MachineTagKey<Col, Col>(x.FSMId, x.TagId));
                // With this key and the next, deleting either the tag or the machine also deletes
                // the link row.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag4_AppFSMBucketTags4_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags4",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag4_AppFSMMachines4_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines4",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
