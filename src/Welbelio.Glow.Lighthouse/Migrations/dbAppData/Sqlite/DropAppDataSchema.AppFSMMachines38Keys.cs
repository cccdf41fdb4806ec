/*
 * Adds the key constraints to the AppFSMMachines38 table during its creation, as one step of a
 * migration whose column definitions are split across partial pieces.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Receives the create-table builder typed over a 24-column shape, so the lambdas below
            /// pick columns from that column object.
            /// </summary>
            internal void DefineMachinesTable6(CreateTableBuilder<ColumnBuilderTuple2<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The primary key is the Id column alone.
                table.PrimaryKey("PK_AppFSMMachines38", x => x.Id);
                // Cascade delete means that removing a row from AppFSMBuckets38 also removes every
                // machine row whose BucketId points to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachines38_AppFSMBuckets38_BucketId",
                    column: x => x.BucketId,
                    principalTable: "AppFSMBuckets38",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
