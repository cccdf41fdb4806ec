/*
 * Declares the key and foreign-key constraints for three tag-link tables, numbered 33, 34 and 35,
 * inside the partial migration class. Each method takes the table builder for one table and adds
 * the same set of constraints: a composite primary key on FSMId and TagId, and two cascading
 * foreign keys to the tag table and the machine table with the same number. The methods differ
 * only in the number inside the table and constraint names.
 */
using Microsoft.EntityFrameworkCore.Migrations;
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
            internal void BuildMachineTag33Constraints(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key spans both columns. One machine can hold many tags and one tag can
                // belong to many machines, but each pairing is stored at most once.
                table.PrimaryKey("PK_AppFSMMachineTag33", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // With Cascade, deleting a row from AppFSMBucketTags33 also deletes every link row
                // that points to it through TagId.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag33_AppFSMBucketTags33_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine row from AppFSMMachines33 likewise removes its link rows, so
                // neither parent is blocked by existing links.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag33_AppFSMMachines33_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout as the 33 method, with 34 in every name and principal table. Mixing
            /// numbers would point these links at another set's tables.
            /// </summary>
            internal void BuildMachineTag34Constraints(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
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
            /// Same layout again for the 35 tables. Every number must stay 35 so the keys reference
            /// AppFSMBucketTags35 and AppFSMMachines35.
            /// </summary>
            internal void BuildMachineTag35Constraints(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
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
