/*
 * Defines the shape of the AppMutexes table for a SQL Server migration. BuildColumns12 returns
 * sixteen column operations as one positional tuple, and ConfigurePrimaryKey adds the named
 * primary key through the table builder. In Entity Framework's CreateTable, the constraints step
 * runs after the columns exist, so the key can only refer to a column the builder already holds.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Called as the constraints step of table creation. It adds one key constraint and
            /// nothing else, so any extra index or foreign key would need its own call here.
            /// </summary>
            internal void ConfigurePrimaryKey(CreateTableBuilder<ColumnBuilders11<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // The key holds only the Id member, and SQL Server rejects duplicate or null
                // values in it. Renaming PK_AppMutexes changes the constraint name that later
                // migrations must use to drop or alter it.
                table.PrimaryKey("PK_AppMutexes", x => x.Id);
            }

            /// <summary>
            /// The first column is an identity starting at 1 and stepping by 1, so inserts leave
            /// its value to SQL Server. On the max-typed columns, maxLength is model
            /// metadata only; the database type stays nvarchar(max) or varbinary(max).
            /// </summary>
            internal OperationBuilderTuple3<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> BuildColumns12(ColumnsBuilder table)
            {
                // The arguments are positional, so each column lands in the tuple slot of its
                // position, and reordering them swaps definitions between slots. Eight columns are
                // non-nullable (positions 1, 2, 4, 5, 6, 14, 15 and 16), and the other eight
                // accept null.
                return new OperationBuilderTuple3<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<DateTime>(type: "datetime2", nullable: false),
                    table.Column<DateTime>(type: "datetime2", nullable: false));
            }
        }
    }
}
