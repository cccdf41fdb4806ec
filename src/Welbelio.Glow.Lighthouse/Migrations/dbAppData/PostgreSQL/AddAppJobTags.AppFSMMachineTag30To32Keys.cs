/*
 * Declares primary and foreign keys for three machine-to-tag link tables numbered 30, 31 and 32,
 * each method receiving the builder of a table being created whose row exposes FSMId and TagId
 * columns. Each method follows one pattern: a composite key on FSMId and TagId, then one cascading
 * foreign key per column, pointing at the bucket-tag and machine tables with the same number. The
 * methods share no state, so their call order does not matter, but each builder should belong to
 * the table its constraint names mention.
 */
#pragma warning disable CS1591
#pragma warning disable CS0105

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

#pragma warning disable CS0105

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class AddAppJobTags : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        [global::System.Serializable]
        private sealed partial class CacheEntryTagTables
        {
            internal void BuildMachineTag30Keys(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key covers FSMId and TagId together, so a pair such as FSMId 5 with TagId 7
                // can be stored only once in table 30.
                table.PrimaryKey("PK_AppFSMMachineTag30", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // Cascade means deleting a row from AppFSMBucketTags30 also removes every link row
                // whose TagId equals that row's Id.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag30_AppFSMBucketTags30_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // With both keys cascading, a link row can exist only while its tag row and its
                // machine row both exist.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag30_AppFSMMachines30_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Mirrors the table 30 method with every name and principal table switched to 31, so a
            /// change to one of the three methods should be repeated in the other two.
            /// </summary>
            internal void BuildMachineTag31Keys(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag31", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag31_AppFSMBucketTags31_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag31_AppFSMMachines31_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Constraint names embed the number 32, which keeps them distinct from those of tables
            /// 30 and 31.
            /// </summary>
            internal void BuildMachineTag32Keys(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag32", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag32_AppFSMBucketTags32_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag32_AppFSMMachines32_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}

#pragma warning restore CS0105

#pragma warning restore CA1814 // Prefer jagged arrays over multidimensional

#pragma warning restore CS0105
#pragma warning restore CS1591
