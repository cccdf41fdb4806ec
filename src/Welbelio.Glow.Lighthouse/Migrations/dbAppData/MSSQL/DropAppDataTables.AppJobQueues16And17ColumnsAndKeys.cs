/*
 * Supplies the column definitions and primary-key setup for job queue tables 16 and 17 inside a
 * nested helper of the migration. BuildJobQueueColumns2 creates ten column builders from a
 * ColumnsBuilder and packs them into a JobQueueColumns tuple. The create-table methods then
 * receive a CreateTableBuilder typed on that tuple and add the named primary key.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using JobQueueColumns = global::ColumnBuilderTuple<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    public partial class DropAppDataTables: Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds the key PK_AppJobQueues16 on the tuple's Id member.
            /// </summary>
            internal void CreateJobQueues16Table(CreateTableBuilder<JobQueueColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueues16", x => x.Id);
            }

            internal JobQueueColumns BuildJobQueueColumns2(ColumnsBuilder table)
            {
                // The argument order decides which tuple slot each column fills. The first column
                // is an SQL Server identity seeded at 1 and stepping by 1, and the last three are
                // non-nullable.
                return new JobQueueColumns(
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

            /// <summary>
            /// Adds the key PK_AppJobQueues17 on the same Id member, so each table gets its own
            /// constraint name.
            /// </summary>
            internal void CreateJobQueues17Table(CreateTableBuilder<JobQueueColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueues17", x => x.Id);
            }
        }
    }
}
