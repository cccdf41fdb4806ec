/*
 * Each method sets the constraints of one link table between machines and bucket tags, for the 45,
 * 46 and 47 table sets. It takes the CreateTableBuilder that EF Core passes to a CreateTable
 * constraints callback, whose column object exposes FSMId and TagId. Each method adds a composite
 * primary key and two cascading foreign keys, all named from the same numeric suffix.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class CacheEntryTagTables
        {
            /// <summary>
            /// The principal tables AppFSMBucketTags45 and AppFSMMachines45 must already exist when
            /// this table is created, since both foreign keys point at their Id columns.
            /// </summary>
            internal void ConfigureMachineTag45Table(CreateTableBuilder<MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The key on (FSMId, TagId) lets a machine carry a given tag at most once, so
                // inserting the same pair twice fails.
                table.PrimaryKey("PK_AppFSMMachineTag45", x => new { x.FSMId, x.TagId });
                // Cascade means deleting a tag row also deletes every link row that references it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag45_AppFSMBucketTags45_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Likewise, deleting a machine row removes all of its tag links.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag45_AppFSMMachines45_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same shape as the 45 method, but every table and constraint name uses suffix 46, so
            /// keys never point across sets.
            /// </summary>
            internal void ConfigureMachineTag46Table(CreateTableBuilder<MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag46", x => new { x.FSMId, x.TagId });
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
            /// The suffix 47 version keeps each constraint name distinct from the other sets by
            /// carrying its set number.
            /// </summary>
            internal void ConfigureMachineTag47Table(CreateTableBuilder<MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag47", x => new { x.FSMId, x.TagId });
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
