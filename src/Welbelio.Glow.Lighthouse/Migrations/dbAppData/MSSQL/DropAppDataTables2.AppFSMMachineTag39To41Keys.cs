/*
 * Configures the keys of three same-shaped join tables, suffixed 39, 40 and 41, that pair a
 * machine row with a tag row. Each method takes the CreateTableBuilder of one such table and adds
 * a composite primary key over FSMId and TagId, plus two cascading foreign keys: one to the
 * matching bucket-tags table and one to the matching machines table. The methods differ only in
 * the numeric suffix of their table and constraint names, so a change to one usually belongs in
 * all three.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables2 : Migration
    {
        private sealed partial class AppJobTagTableBuilders
        {
            /// <summary>
            /// Works on the builder of a table being created, so AppFSMBucketTags39 and
            /// AppFSMMachines39 must exist before this table's CREATE statement runs, or adding the
            /// foreign keys fails.
            /// </summary>
            internal void AddMachineTagKeys39(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key spans both columns, so a machine can carry many tags and a tag many
                // machines, but each pair is stored at most once; FSMId is first in the key's
                // column order.
                table.PrimaryKey("PK_AppFSMMachineTag39", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // Cascade means deleting a tag in AppFSMBucketTags39 also deletes every pairing
                // that references it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag39_AppFSMBucketTags39_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Likewise, deleting a machine removes all of its tag pairings, so no join row
                // points at a missing parent.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag39_AppFSMMachines39_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout as the 39 variant, with every name pointing at the 40 tables, which must
            /// also exist beforehand.
            /// </summary>
            internal void AddMachineTagKeys40(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag40", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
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

            /// <summary>
            /// Same layout again for the 41 tables; keep the suffix consistent across the primary
            /// key, both constraint names and both principal tables.
            /// </summary>
            internal void AddMachineTagKeys41(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag41", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag41_AppFSMBucketTags41_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag41_AppFSMMachines41_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
