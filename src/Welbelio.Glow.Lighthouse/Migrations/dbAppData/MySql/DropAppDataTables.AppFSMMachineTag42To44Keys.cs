/*
 * Sets up keys for three numbered machine-tag link tables, 42 through 44, which differ only in the
 * suffix on table and constraint names. Each method takes a create-table builder whose row type
 * exposes FSMId and TagId. It sets a composite primary key on that pair and adds two cascading
 * foreign keys: TagId to the same-numbered AppFSMBucketTags table's Id, and FSMId to the
 * same-numbered AppFSMMachines table's Id. The referenced tables need to exist before these tables
 * are created.
 */
#nullable disable

using Welbelio.Glow.Lighthouse.AppDataDatabase;
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore;
using Pomelo.EntityFrameworkCore.MySql.Metadata;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class CacheEntryTagTables
        {
            /// <summary>
            /// The composite key allows each machine-and-tag pair only once in set 42. Because both
            /// keys cascade, deleting a bucket tag or a machine in set 42 also deletes its link
            /// rows here.
            /// </summary>
            internal void CreateMachineTagTable42(CreateTableBuilder<global::MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table) { table.PrimaryKey("PK_AppFSMMachineTag42", x => new { x.FSMId, x.TagId }); table.ForeignKey(name: "FK_AppFSMMachineTag42_AppFSMBucketTags42_TagId", column: x => x.TagId, principalTable: "AppFSMBucketTags42", principalColumn: "Id", onDelete: ReferentialAction.Cascade); table.ForeignKey(name: "FK_AppFSMMachineTag42_AppFSMMachines42_FSMId", column: x => x.FSMId, principalTable: "AppFSMMachines42", principalColumn: "Id", onDelete: ReferentialAction.Cascade); }
            /// <summary>
            /// Same layout as set 42, but every name and referenced table carries the suffix 43.
            /// </summary>
            internal void CreateMachineTagTable43(CreateTableBuilder<global::MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table) { table.PrimaryKey("PK_AppFSMMachineTag43", x => new { x.FSMId, x.TagId }); table.ForeignKey(name: "FK_AppFSMMachineTag43_AppFSMBucketTags43_TagId", column: x => x.TagId, principalTable: "AppFSMBucketTags43", principalColumn: "Id", onDelete: ReferentialAction.Cascade); table.ForeignKey(name: "FK_AppFSMMachineTag43_AppFSMMachines43_FSMId", column: x => x.FSMId, principalTable: "AppFSMMachines43", principalColumn: "Id", onDelete: ReferentialAction.Cascade); }
            /// <summary>
            /// Same layout again for suffix 44, so these link rows point only at AppFSMBucketTags44
            /// and AppFSMMachines44.
            /// </summary>
            internal void CreateMachineTagTable44(CreateTableBuilder<global::MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table) { table.PrimaryKey("PK_AppFSMMachineTag44", x => new { x.FSMId, x.TagId }); table.ForeignKey(name: "FK_AppFSMMachineTag44_AppFSMBucketTags44_TagId", column: x => x.TagId, principalTable: "AppFSMBucketTags44", principalColumn: "Id", onDelete: ReferentialAction.Cascade); table.ForeignKey(name: "FK_AppFSMMachineTag44_AppFSMMachines44_FSMId", column: x => x.FSMId, principalTable: "AppFSMMachines44", principalColumn: "Id", onDelete: ReferentialAction.Cascade); }
        }
    }
}
