/*
 * Sets up keys and columns for two tables in an Entity Framework Core migration. The machine-state
 * table gets a primary key on Id and a foreign key from FSMId to AppFSMMachines20. The machine-tag
 * table gets a composite primary key and one foreign key to each of its two parent tables. All
 * foreign keys cascade on delete.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Col = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public partial class DropAppDataTables : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// The Id and FSMId columns must already exist on the row type that the table builder
        /// receives.
        /// </summary>
        internal void BuildMachineStatesTable8(CreateTableBuilder<MachineStateRow<Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col>> table)
        {
            table.PrimaryKey("PK_AppFSMMachineStates20", x => x.Id);
            table.ForeignKey(
                "FK_AppFSMMachineStates20_AppFSMMachines20_FSMId",
                x => x.FSMId,
                "AppFSMMachines20",
                "Id",
                onDelete: ReferentialAction.Cascade);
        }

        internal MachineTagRow<Col, Col, Col> BuildMachineStateColumns2(ColumnsBuilder table)
        {
            // The columns are passed in constructor order: a required Guid, a required bigint,
            // then a nullable nvarchar(max) given a maxLength of 16384.
            return new MachineTagRow<Col, Col, Col>(
                table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
        }

        internal void BuildMachineTagTable5(CreateTableBuilder<MachineTagRow<Col, Col, Col>> table)
        {
            // The composite key lets each FSMId and TagId pair occur at most once.
            table.PrimaryKey("PK_AppFSMMachineTag20", x => new { x.FSMId, x.TagId });
            // Deleting a bucket tag removes every link row that points to it.
            table.ForeignKey(
                "FK_AppFSMMachineTag20_AppFSMBucketTags20_TagId",
                x => x.TagId,
                "AppFSMBucketTags20",
                "Id",
                onDelete: ReferentialAction.Cascade);
            // Deleting a machine removes all of its tag links in the same way.
            table.ForeignKey(
                "FK_AppFSMMachineTag20_AppFSMMachines20_FSMId",
                x => x.FSMId,
                "AppFSMMachines20",
                "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
