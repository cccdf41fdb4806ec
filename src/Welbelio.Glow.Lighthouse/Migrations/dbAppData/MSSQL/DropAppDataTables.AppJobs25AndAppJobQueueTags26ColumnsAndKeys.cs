/*
 * Provides helpers for a SQL Server create-table migration step. DefineAppJobs25Columns adds four
 * column operations to a ColumnsBuilder and returns them bundled in declaration order. The two key
 * methods act on a CreateTableBuilder, which EF Core passes to the constraints lambda of a
 * CreateTable call. Each declares a primary key on Id and a foreign key from QueueId, both read
 * from the bundle's selectors.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureAppJobs25Keys(CreateTableBuilder<OperationBuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                // The fixed constraint name lets a later migration drop or rename this key by
                // name.
                table.PrimaryKey("PK_AppJobs25", x => x.Id);
                // With Cascade, deleting a row in AppJobQueues25 makes SQL Server delete every
                // AppJobs25 row whose QueueId matches it.
                table.ForeignKey(
                    name: "FK_AppJobs25_AppJobQueues25_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineAppJobs25Columns(ColumnsBuilder table)
            {
                // Identity seed 1, increment 1: the first inserted row gets Id 1, the next gets 2,
                // and so on.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                // Non-nullable, so every row must name a queue, which the foreign key then checks.
                var queueId = table.Column<long>(type: "bigint", nullable: false);
                // The explicit type string sets the SQL column type, so the column is created as
                // nvarchar(max) even though 16384 is recorded as its maxLength.
                var longText = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                var boundedText = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
                return new OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(id, queueId, longText, boundedText);
            }

            internal void ConfigureAppJobQueueTags26Keys(CreateTableBuilder<OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags26", x => x.Id);
                // As with AppJobs25, deleting a queue row in AppJobQueues26 cascades to its tag
                // rows.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags26_AppJobQueues26_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues26",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
