/*
 * Adds the key constraints for the AppFSMMachines31 table during an EF Core table creation: a
 * primary key on Id and a foreign key from BucketId to AppFSMBuckets31.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Receives the builder of the table being created, so it must run inside the
            /// CreateTable call that defines the Id and BucketId columns.
            /// </summary>
            internal void ConfigureKeys(CreateTableBuilder<ColumnBuilderTuple2<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachines31", x => x.Id);
                // With Cascade, deleting an AppFSMBuckets31 row also deletes every
                // AppFSMMachines31 row whose BucketId holds that row's Id; AppFSMBuckets31 must
                // already exist when this constraint is created.
                table.ForeignKey(
                    "FK_AppFSMMachines31_AppFSMBuckets31_BucketId",
                    x => x.BucketId,
                    "AppFSMBuckets31",
                    "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
