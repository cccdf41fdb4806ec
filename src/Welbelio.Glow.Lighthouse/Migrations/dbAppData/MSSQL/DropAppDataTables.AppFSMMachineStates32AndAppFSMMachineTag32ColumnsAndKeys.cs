/*
 * Defines the columns, primary keys and foreign keys of the AppFSMMachineStates32 and
 * AppFSMMachineTag32 tables for a SQL Server migration. Column lists come back as row objects, and
 * the build methods then key those rows inside a table builder.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Col = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesTable16(CreateTableBuilder<MachineStateRow<Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates32", x => x.Id);
                // Updating a referenced machine Id is not propagated, but deleting a machine row
                // deletes its state rows with it.
                table.ForeignKey("FK_AppFSMMachineStates32_AppFSMMachines32_FSMId", x => x.FSMId, "AppFSMMachines32", "Id", null, ReferentialAction.NoAction, ReferentialAction.Cascade);
            }

            internal MachineTagRow<Col, Col, Col> DefineMachineStateColumns11(ColumnsBuilder table)
            {
                // Column<T> takes the SQL Server type as its first argument, so the three columns
                // are a required uniqueidentifier, a required bigint and an optional nvarchar(max)
                // capped at 16384 characters.
                return new MachineTagRow<Col, Col, Col>(
                    table.Column<Guid>(
                        "uniqueidentifier", nullable: false),
                    table.Column<long>(
                        "bigint", nullable: false),
                    table.Column<string>(
                        "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagTable11(CreateTableBuilder<MachineTagRow<Col, Col, Col>> table)
            {
                // The composite key lets each pair of machine and tag appear only once.
                table.PrimaryKey("PK_AppFSMMachineTag32", x => new
                {
                    x.FSMId,
                    x.TagId
                });
                // Deleting a bucket tag removes every link row that points to it.
                table.ForeignKey("FK_AppFSMMachineTag32_AppFSMBucketTags32_TagId", x => x.TagId, "AppFSMBucketTags32", "Id", null, ReferentialAction.NoAction, ReferentialAction.Cascade);
                table.ForeignKey("FK_AppFSMMachineTag32_AppFSMMachines32_FSMId", x => x.FSMId, "AppFSMMachines32", "Id", null, ReferentialAction.NoAction, ReferentialAction.Cascade);
            }
        }
    }
}
