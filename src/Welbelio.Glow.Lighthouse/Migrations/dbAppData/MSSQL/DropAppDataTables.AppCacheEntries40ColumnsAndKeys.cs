/*
 * Describes the SQL Server columns and keys of the AppCacheEntries40 table for a migration. One
 * method returns sixteen column builders as a fixed-order tuple. The other adds a primary key and
 * a cascading foreign key to AppCaches40 on a table builder typed on that same tuple. The shared
 * ColumnSet alias ties the two together, so the key lambdas select members of the tuple that the
 * column method produces.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using ColumnSet = OperationBuilderTuple3<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns the column definitions without naming them; each column takes its position
            /// in the ColumnSet tuple instead of a name.
            /// </summary>
            internal ColumnSet DefineColumns23(ColumnsBuilder table)
            {
                // Each argument fills the next of the sixteen tuple slots, so the count and order
                // must match the ColumnSet alias. The first column is a SQL Server identity with
                // seed 1 and increment 1. The nullable flags decide which columns are created NOT
                // NULL.
                return new ColumnSet(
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

            /// <summary>
            /// Takes the table builder typed on ColumnSet, so it can only be applied to a table
            /// whose columns came from that tuple type.
            /// </summary>
            internal void BuildConstraints2(CreateTableBuilder<ColumnSet> table)
            {
                // Uses the tuple's Id member as the key and gives the constraint an explicit name.
                table.PrimaryKey("PK_AppCacheEntries40", x => x.Id);
                // Because of the cascade rule, deleting a row in AppCaches40 also deletes every
                // AppCacheEntries40 row whose CacheId points to it.
                table.ForeignKey(
                    name: "FK_AppCacheEntries40_AppCaches40_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
