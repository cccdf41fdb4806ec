/*
 * Supplies the column layout and primary-key setup for two SQL Server job-queue tables, for use by
 * this partial migration class. JobQueueColumns is an alias for a ten-slot tuple of
 * AddColumnOperation builders. BuildJobQueues24Columns declares the ten columns and packs them
 * into that tuple. The Configure methods receive a CreateTableBuilder typed on the same tuple and
 * select its Id slot for the primary key, so the columns must be built before either key is set.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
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
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Names the key PK_AppJobQueues24 and puts it on the Id column of the tuple returned
            /// by BuildJobQueues24Columns.
            /// </summary>
            internal void ConfigureJobQueues24(CreateTableBuilder<JobQueueColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueues24", x => x.Id);
            }

            internal JobQueueColumns BuildJobQueues24Columns(ColumnsBuilder table)
            {
                // The identity annotation "1, 1" gives SQL Server a seed of 1 and an increment of
                // 1, so rows get Ids 1, 2, 3 and so on without inserts supplying them.
                var Id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                var FiberName = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var JobName = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var JobArguments = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true);
                var To = table.Column<long>(type: "bigint", nullable: true);
                var JobData = table.Column<string>(type: "nvarchar(max)", nullable: true);
                // 450 Unicode characters take at most 900 bytes, which is within SQL Server's
                // index key size limit.
                var SearchTag = table.Column<string>(type: "nvarchar(450)", nullable: true);
                // Tries, Sent and Processed are not nullable, so every row holds a count and two
                // flags.
                var Tries = table.Column<int>(type: "int", nullable: false);
                var Sent = table.Column<bool>(type: "bit", nullable: false);
                var Processed = table.Column<bool>(type: "bit", nullable: false);
                // The ten builders go in declaration order, one for each of the ten type arguments
                // of JobQueueColumns.
                return new JobQueueColumns(Id, FiberName, JobName, JobArguments, To, JobData, SearchTag, Tries, Sent, Processed);
            }

            /// <summary>
            /// Works the same way as ConfigureJobQueues24, but names the key PK_AppJobQueues25.
            /// </summary>
            internal void ConfigureJobQueues25(CreateTableBuilder<JobQueueColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueues25", x => x.Id);
            }
        }
    }
}
