/*
 * Declares the key constraints of the AppFSMMachines33 table inside an EF Core migration's
 * CreateTable call: a primary key on Id and a foreign key from BucketId to AppFSMBuckets33.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Takes the builder for the table being created and adds constraints only, selecting
            /// columns through lambdas on its column type.
            /// </summary>
            internal void BuildMachinesTable11(CreateTableBuilder<ColumnBuilderTuple2<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachines33", x => x.Id);
                // With cascade delete, removing a bucket row also removes its machine rows;
                // AppFSMBuckets33 must already exist when this table is created.
                table.ForeignKey(
                    name: "FK_AppFSMMachines33_AppFSMBuckets33_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
