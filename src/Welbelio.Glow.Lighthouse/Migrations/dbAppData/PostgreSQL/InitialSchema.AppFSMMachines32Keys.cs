/*
 * Adds the key constraints to the AppFSMMachines32 table in the initial PostgreSQL schema: a
 * primary key on Id and a cascading foreign key from BucketId to AppFSMBuckets32.Id.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The table builder is typed over 24 column builders, and the lambdas below select the
            /// Id and BucketId members from that column set.
            /// </summary>
            internal void ConfigureMachinesTable3(CreateTableBuilder<ColumnBuilderTuple2<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // Id alone forms the primary key, so each machine row needs a distinct, non-null
                // Id.
                table.PrimaryKey("PK_AppFSMMachines32", x => x.Id);
                // Deleting a bucket row also deletes every machine row that points to it.
                // AppFSMBuckets32 must already exist with an Id key when this table is created, or
                // the constraint cannot be added.
                table.ForeignKey(
                    name: "FK_AppFSMMachines32_AppFSMBuckets32_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
