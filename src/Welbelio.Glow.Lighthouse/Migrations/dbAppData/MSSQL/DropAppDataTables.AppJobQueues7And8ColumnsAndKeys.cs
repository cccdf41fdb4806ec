/*
 * Builds the SQL Server column layout for job queue tables 7 and 8: one method returns ten column
 * builders as a single tuple, and two methods set each table's primary key on that tuple's Id
 * member.
 */
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using AppJobQueueColumns = global::ColumnBuilderTuple<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>;

#nullable disable

public partial class DropAppDataTables : Migration
{
    private sealed partial class ColumnDefinitions
    {
        internal void ConfigureAppJobQueues7Table(CreateTableBuilder<AppJobQueueColumns> table)
        {
            // PK_AppJobQueues7 becomes the SQL Server constraint name.
            table.PrimaryKey("PK_AppJobQueues7", x => x.Id);
        }

        /// <summary>
        /// Columns are matched to tuple members by position, so reordering them changes which
        /// column each member, including Id, refers to.
        /// </summary>
        internal AppJobQueueColumns BuildAppJobQueues7Columns(ColumnsBuilder table)
        {
            // The first column is a non-null bigint with SQL Server identity seed 1 and increment
            // 1, so new rows get generated values from 1 upward. The int column and both bit
            // columns are required.
            return new AppJobQueueColumns(
                        table.Column<long>(type: "bigint", nullable: false)
                            .Annotation("SqlServer:Identity", "1, 1"),
                        table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                        table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                        table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                        table.Column<long>(type: "bigint", nullable: true),
                        table.Column<string>(type: "nvarchar(max)", nullable: true),
                        table.Column<string>(type: "nvarchar(450)", nullable: true),
                        table.Column<int>(type: "int", nullable: false),
                        table.Column<bool>(type: "bit", nullable: false),
                        table.Column<bool>(type: "bit", nullable: false));
        }

        internal void ConfigureAppJobQueues8Table(CreateTableBuilder<AppJobQueueColumns> table)
        {
            // This uses its own constraint name, so table 8's key does not clash with table 7's.
            table.PrimaryKey("PK_AppJobQueues8", x => x.Id);
        }
    }
}
