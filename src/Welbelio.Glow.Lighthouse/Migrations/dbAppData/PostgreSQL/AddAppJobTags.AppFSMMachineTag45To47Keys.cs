/*
 * Declares the keys and cascading links of three join tables, versions 45, 46 and 47, each pairing
 * an FSM machine row with a bucket tag row. Each method receives the builder of a table being
 * created and adds one composite primary key and two foreign keys. The three methods differ only
 * in the version suffix of the table and constraint names.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class AddAppJobTags : Migration
    {
        private sealed partial class CacheEntryTagTables
        {
            /// <summary>
            /// Gives each row a composite primary key and makes both of its columns depend on
            /// parent rows of the same version 45, so a machine can't be linked to a tag of another
            /// version.
            /// </summary>
            internal void AddMachineTag45Constraints(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key lists FSMId before TagId, so a given machine and tag can be paired at
                // most once, and the key's index also serves lookups by machine alone.
                table.PrimaryKey("PK_AppFSMMachineTag45", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // Cascade delete means that removing a version 45 bucket tag also removes every
                // machine link to that tag.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag45_AppFSMBucketTags45_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Likewise, removing a version 45 machine removes all of its tag links, so neither
                // deletion is blocked by link rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag45_AppFSMMachines45_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same key and links as the version 45 method, built against the version 46 tables.
            /// </summary>
            internal void AddMachineTag46Constraints(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag46", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag46_AppFSMBucketTags46_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag46_AppFSMMachines46_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same pattern for version 47; a new version would need its own method with matching
            /// table and constraint names.
            /// </summary>
            internal void AddMachineTag47Constraints(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag47", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag47_AppFSMBucketTags47_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag47_AppFSMMachines47_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
