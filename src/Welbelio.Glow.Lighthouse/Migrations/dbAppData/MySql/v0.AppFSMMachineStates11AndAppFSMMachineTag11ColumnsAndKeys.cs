using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Col = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql;

/// <inheritdoc />
public partial class v0 : Migration
{
    private sealed partial class ColumnDefinitions
    {
        internal void AddMachineStateConstraints(CreateTableBuilder<MachineStateRow<Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col>> table)
        {
            table.PrimaryKey("PK_AppFSMMachineStates11", x => x.Id);
            // Deleting a machine deletes its states; AppFSMMachines11 must exist before this table
            // is created.
            table.ForeignKey(
                name: "FK_AppFSMMachineStates11_AppFSMMachines11_FSMId",
                column: x => x.FSMId,
                principalTable: "AppFSMMachines11",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        internal MachineTagRow<Col, Col, Col> BuildMachineStateColumns2(ColumnsBuilder table)
        {
            // The Guid is stored as 36-char text under an ASCII collation; only the third column
            // may be null.
            return new MachineTagRow<Col, Col, Col>(
                table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"));
        }

        internal void AddMachineTagConstraints(CreateTableBuilder<MachineTagRow<Col, Col, Col>> table)
        {
            // Composite key: a machine holds each tag at most once, so a second row with the same
            // pair is rejected.
            table.PrimaryKey("PK_AppFSMMachineTag11", x => new MachineTagKey<Col, Col>(x.FSMId, x.TagId));
            // Both keys cascade, so a row goes when either its tag or its machine is deleted.
            table.ForeignKey(
                name: "FK_AppFSMMachineTag11_AppFSMBucketTags11_TagId",
                column: x => x.TagId,
                principalTable: "AppFSMBucketTags11",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            table.ForeignKey(
                name: "FK_AppFSMMachineTag11_AppFSMMachines11_FSMId",
                column: x => x.FSMId,
                principalTable: "AppFSMMachines11",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
