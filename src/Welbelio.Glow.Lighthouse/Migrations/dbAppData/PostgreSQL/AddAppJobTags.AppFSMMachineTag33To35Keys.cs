/*
 * Adds keys to three join tables, suffixed 33, 34 and 35, each linking a row of the matching
 * AppFSMMachines table to a row of the matching AppFSMBucketTags table. Each method takes a table
 * builder, uses its FSMId and TagId columns, and adds a composite primary key plus two cascading
 * foreign keys. The three methods differ only in the numeric suffix of the table and constraint
 * names.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class AddAppJobTags : Migration
    {
        private sealed partial class CacheEntryTagTables
        {
            /// <summary>
            /// Only constraints are added here; no columns are declared, so the builder must
            /// already expose FSMId and TagId.
            /// </summary>
            internal void ConfigureMachineTag33(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key spans both columns, so each machine and tag pair can appear once, while
                // one machine may hold many tags and one tag many machines.
                table.PrimaryKey("PK_AppFSMMachineTag33", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // Cascade delete: removing a row from AppFSMBucketTags33 also removes every link
                // row that points to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag33_AppFSMBucketTags33_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine in AppFSMMachines33 likewise drops its link rows, so
                // remaining tags never block the delete.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag33_AppFSMMachines33_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same as ConfigureMachineTag33 with suffix 34; every name must keep this suffix, or a
            /// key would reference a table of another suffix.
            /// </summary>
            internal void ConfigureMachineTag34(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag34", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag34_AppFSMBucketTags34_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag34_AppFSMMachines34_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same pattern for suffix 35.
            /// </summary>
            internal void ConfigureMachineTag35(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag35", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag35_AppFSMBucketTags35_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags35",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag35_AppFSMMachines35_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines35",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
