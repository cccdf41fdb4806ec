/*
 * Defines the column layout shared by two job-queue tables and the primary key each table gets.
 * DefineJobQueueColumns builds ten column builders and packs them into one tuple that a
 * create-table builder can use as its column set. CreateJobQueues10Table and
 * CreateJobQueues11Table then each name their own primary key on that set's Id member.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using JobQueueColumns = global::ColumnBuilderTuple<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateJobQueues10Table(CreateTableBuilder<JobQueueColumns> table)
            {
                // The key name is specific to this table, so two tables built from the same column
                // set keep distinct constraint names.
                table.PrimaryKey("PK_AppJobQueues10", x => x.Id);
            }

            internal JobQueueColumns DefineJobQueueColumns(ColumnsBuilder table)
            {
                // The "1, 1" annotation makes SQL Server generate the id as IDENTITY with seed 1
                // and step 1.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                var first = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var second = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var third = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true);
                var fourth = table.Column<long>(type: "bigint", nullable: true);
                var fifth = table.Column<string>(type: "nvarchar(max)", nullable: true);
                // At 450 characters, nvarchar uses at most 900 bytes.
                var sixth = table.Column<string>(type: "nvarchar(450)", nullable: true);
                var seventh = table.Column<int>(type: "int", nullable: false);
                var eighth = table.Column<bool>(type: "bit", nullable: false);
                // Argument order fixes each column's position in the tuple, and the tenth column
                // is built inline here.
                return new JobQueueColumns(id, first, second, third, fourth, fifth, sixth, seventh, eighth,
                    table.Column<bool>(type: "bit", nullable: false));
            }

            internal void CreateJobQueues11Table(CreateTableBuilder<JobQueueColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueues11", x => x.Id);
            }
        }
    }
}
