/*
 * Adds the keys of three link tables, one method per table, each adding a composite primary key
 * and two cascading foreign keys to the CreateTableBuilder it is given. The builder's column
 * object must expose the two id columns each key lambda reads. The methods add to that builder, so
 * they belong inside the table-creation callback. The 25 and 26 machine-tag methods differ only in
 * the suffix in every table and constraint name.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql;

using Microsoft.EntityFrameworkCore.Migrations;


/// <inheritdoc />
public partial class DropAppDataTables : Migration {
    private sealed partial class CacheEntryTagTables {
        /// <summary>
        /// Keys AppJobTag49 so that each row links one job to one tag and a pair can occur only
        /// once.
        /// </summary>
        internal void AddJobTagKeys(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table) {
            // JobId leads the composite key, so its index also serves lookups by job alone, but
            // not lookups by TagId alone.
            table.PrimaryKey("PK_AppJobTag49", x => new {
                x.JobId,
                x.TagId
            });
            // Deleting a tag in AppJobQueueTags49 removes every link row that points at it.
            table.ForeignKey(
                    name: "FK_AppJobTag49_AppJobQueueTags49_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags49",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            // Deleting a job in AppJobs49 likewise removes its link rows, so no link outlives
            // either side.
            table.ForeignKey(
                    name: "FK_AppJobTag49_AppJobs49_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs49",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
        }
        /// <summary>
        /// Same shape as the job keys, for AppFSMMachineTag25, pairing FSMId with TagId.
        /// </summary>
        internal void AddFsmMachineTag25Keys(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table) {
            // FSMId leads, as JobId does above, and reordering the members reorders the key's
            // columns in the database.
            table.PrimaryKey("PK_AppFSMMachineTag25", x => new {
                x.FSMId,
                x.TagId
            });
            // Deleting a tag in AppFSMBucketTags25 removes its link rows.
            table.ForeignKey(
                    name: "FK_AppFSMMachineTag25_AppFSMBucketTags25_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            // Deleting a machine in AppFSMMachines25 removes its link rows.
            table.ForeignKey(
                    name: "FK_AppFSMMachineTag25_AppFSMMachines25_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
        }
        /// <summary>
        /// Copy of the 25 method for the 26 tables; MySQL needs foreign key names unique across the
        /// schema, so every name keeps the 26 suffix.
        /// </summary>
        internal void AddFsmMachineTag26Keys(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table) {
            table.PrimaryKey("PK_AppFSMMachineTag26", x => new {
                x.FSMId,
                x.TagId
            });
            // Cascades tag deletions from AppFSMBucketTags26.
            table.ForeignKey(
                    name: "FK_AppFSMMachineTag26_AppFSMBucketTags26_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags26",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            // Cascades machine deletions from AppFSMMachines26.
            table.ForeignKey(
                    name: "FK_AppFSMMachineTag26_AppFSMMachines26_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines26",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
        }
    }
}
