/*
 * Adds the key constraints to the AppFSMMachines42 table in the initial PostgreSQL schema: a
 * primary key on Id and a foreign key tying each machine to a row in AppFSMBuckets42.
 */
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
            /// Defines no columns itself; it only adds constraints, reaching the Id and BucketId
            /// columns through members of the 24-builder tuple.
            /// </summary>
            internal void DefineMachinesTable7(CreateTableBuilder<ColumnBuilderTuple2<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // Id values must be unique and non-null.
                table.PrimaryKey("PK_AppFSMMachines42", x => x.Id);
                // With cascade, deleting a bucket also deletes every machine row whose BucketId
                // points at it.
                table.ForeignKey(
                    name: "FK_AppFSMMachines42_AppFSMBuckets42_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
