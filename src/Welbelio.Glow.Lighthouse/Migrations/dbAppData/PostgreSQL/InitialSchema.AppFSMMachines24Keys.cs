/*
 * Adds the key constraints for the AppFSMMachines24 table to an EF Core create-table builder: a
 * primary key on Id and a foreign key from BucketId to AppFSMBuckets24.Id.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

public partial class InitialSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// The column type is a tuple of 24 column builders, and the lambdas below select columns
        /// from it by member, so Id and BucketId must be members of that type.
        /// </summary>
        internal void BuildMachinesTable8(
            CreateTableBuilder<ColumnBuilderTuple2<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
        {
                    table.PrimaryKey("PK_AppFSMMachines24", x => x.Id);
                    // With Cascade, deleting a row in AppFSMBuckets24 makes the database delete
                    // every machine row whose BucketId refers to that row.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines24_AppFSMBuckets24_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
        }
    }
}
