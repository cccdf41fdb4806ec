/*
 * Adds the keys for three numbered machine-tag link tables, 39 to 41, each linking a machine row
 * to a bucket-tag row. Each method takes the builder for the table being created. It sets a
 * composite primary key on the machine and tag columns, plus two foreign keys with cascading
 * deletes into the bucket-tag and machine tables that carry the same number. The referenced tables
 * must already exist when these constraints are applied.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Welbelio.Database;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class AddAppJobTags : Migration
    {
        private sealed partial class CacheEntryTagTables
        {
            /// <summary>
            /// Configures table 39: a composite primary key, then one foreign key per column of
            /// that key.
            /// </summary>
            internal void AddMachineTag39Constraints(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key spans both columns, so a given machine can hold a given tag only once,
                // while either value may repeat on its own.
                table.PrimaryKey("PK_AppFSMMachineTag39", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // Deleting a bucket-tag row in table 39 removes every link row that points to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag39_AppFSMBucketTags39_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine row in table 39 removes all of its tag links.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag39_AppFSMMachines39_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout as table 39, with every name and referenced table using suffix 40.
            /// </summary>
            internal void AddMachineTag40Constraints(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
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
            /// Same layout again, for suffix 41.
            /// </summary>
            internal void AddMachineTag41Constraints(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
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
