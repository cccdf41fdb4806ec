/*
 * Sets up the keys of two link tables, AppFSMMachineTag48 and AppFSMMachineTag49, each pairing a
 * machine row with a bucket tag row. Each method receives the builder of a CreateTable call and
 * adds a composite primary key on FSMId and TagId, plus two foreign keys that cascade deletes.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class AddAppJobTags : Migration
    {
        private sealed partial class CacheEntryTagTables
        {
            /// <summary>
            /// The constraints attach to the create operation behind this builder, so the tables
            /// AppFSMBucketTags48 and AppFSMMachines48 must exist when it runs.
            /// </summary>
            internal void BuildMachineTag48Constraints(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The composite key lets each (FSMId, TagId) pair appear once, so a tag links to a
                // given machine at most one time.
                table.PrimaryKey("PK_AppFSMMachineTag48", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // Deleting a bucket tag removes every link row pointing at it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag48_AppFSMBucketTags48_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine removes its tag links too, so no link row outlives either
                // side.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag48_AppFSMMachines48_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// This mirrors the 48 method for the 49 tables; editing one method does not change the
            /// other.
            /// </summary>
            internal void BuildMachineTag49Constraints(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag49", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag49_AppFSMBucketTags49_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags49",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag49_AppFSMMachines49_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines49",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
