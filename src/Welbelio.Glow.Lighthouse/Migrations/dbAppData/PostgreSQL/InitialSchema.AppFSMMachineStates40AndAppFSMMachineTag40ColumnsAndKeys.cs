/*
 * Supplies parts of the PostgreSQL initial-schema migration for the AppFSMMachineStates40 and
 * AppFSMMachineTag40 tables. The columns method builds the tag table's row of three column
 * builders. The constraint methods take a CreateTableBuilder over such row types and declare keys
 * on its members, so the columns must exist before the constraints refer to them. Every foreign
 * key here cascades deletes from its principal row.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Col = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void AddMachineStateConstraints3(CreateTableBuilder<MachineStateRow<Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates40", x => x.Id);
                // Deleting a machine in AppFSMMachines40 also deletes its state rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates40_AppFSMMachines40_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<Col, Col, Col> AddMachineStateColumns5(ColumnsBuilder table)
            {
                // The three builders are passed by position, so their order must match the row
                // type's constructor parameters; the text column is nullable and capped at 16384
                // characters.
                return new MachineTagRow<Col, Col, Col>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void AddMachineTagConstraints3(CreateTableBuilder<MachineTagRow<Col, Col, Col>> table)
            {
                // The composite key on FSMId and TagId lets each machine-tag pairing appear only
                // once.
                table.PrimaryKey("PK_AppFSMMachineTag40", x => new MachineTagKey<Col, Col>(x.FSMId, x.TagId));
                // Deleting either a bucket tag or a machine removes the link rows that point at
                // it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag40_AppFSMBucketTags40_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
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
