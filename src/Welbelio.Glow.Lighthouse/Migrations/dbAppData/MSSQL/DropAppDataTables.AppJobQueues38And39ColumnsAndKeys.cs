/*
 * Defines the job-queue table's column set for an Entity Framework Core migration on SQL Server,
 * along with two primary-key setups that share it. BuildJobQueueColumns4 creates ten column
 * builders and packs them into the JobQueueColumns tuple. The two Configure methods then take a
 * table builder typed on that tuple. Each sets a primary key on its Id member, and the two differ
 * only in the constraint name.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using JobQueueColumns = global::ColumnBuilderTuple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds the constraint named PK_AppJobQueues38 on the tuple's Id column; it only
            /// applies to a table whose columns came from the JobQueueColumns shape.
            /// </summary>
            internal void ConfigureJobQueuesPrimaryKey38(CreateTableBuilder<JobQueueColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueues38", x => x.Id);
            }

            /// <summary>
            /// Each column is an AddColumnOperation builder, and the tuple type fixes both the
            /// count (ten) and the order of these builders.
            /// </summary>
            internal JobQueueColumns BuildJobQueueColumns4(ColumnsBuilder table)
            {
                // The annotation value "1, 1" makes this an IDENTITY column with seed 1 and
                // increment 1, so SQL Server generates the keys.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                var fullName = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var description = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var kind = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true);
                var executionDelay = table.Column<long>(type: "bigint", nullable: true);
                var data = table.Column<string>(type: "nvarchar(max)", nullable: true);
                // At two bytes per nvarchar character, 450 characters is 900 bytes, the SQL Server
                // index key size limit.
                var status = table.Column<string>(type: "nvarchar(450)", nullable: true);
                // Progress, canceled and finished are non-nullable, so every row must carry a
                // value for them.
                var progress = table.Column<int>(type: "int", nullable: false);
                var canceled = table.Column<bool>(type: "bit", nullable: false);
                var finished = table.Column<bool>(type: "bit", nullable: false);

                // Arguments go in constructor order, so reordering them would shift which builder
                // each tuple position holds.
                return new JobQueueColumns(id, fullName, description, kind, executionDelay, data, status, progress, canceled, finished);
            }

            internal void ConfigureJobQueuesPrimaryKey39(CreateTableBuilder<JobQueueColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueues39", x => x.Id);
            }
        }
    }
}
