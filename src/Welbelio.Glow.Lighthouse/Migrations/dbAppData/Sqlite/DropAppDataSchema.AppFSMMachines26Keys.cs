/*
 * Adds the primary key and the foreign key to the AppFSMMachines26 table while a migration creates
 * it, working on a table builder whose columns are typed as a tuple of 24 column builders.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using MachineColumns = ColumnBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>;

    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds only constraints and no columns, so the Id and BucketId members of the tuple
            /// must already be defined by the caller.
            /// </summary>
            internal void BuildMachinesTable14(CreateTableBuilder<MachineColumns> table)
            {
                // Makes the Id column alone the primary key.
                table.PrimaryKey("PK_AppFSMMachines26", x => x.Id);
                // Links BucketId to AppFSMBuckets26.Id; with Cascade, deleting a bucket row also
                // deletes its machine rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachines26_AppFSMBuckets26_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets26",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
	}
	
}
