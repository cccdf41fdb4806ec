/*
 * Builds one batch of column definitions for an Entity Framework Core migration against SQL
 * Server, using the ColumnsBuilder handed in by the caller. BuildColumns33 asks that builder for
 * twenty-four columns and returns their builders together in one ColumnBuilderTuple2 value. It
 * keeps no state of its own, and all of its work goes through the builder passed in.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Each Column call on the given builder yields an OperationBuilder for an
            /// AddColumnOperation. The result therefore has twenty-four type parameters, all of
            /// that builder type, one for each column in the order declared below.
            /// </summary>
            internal ColumnBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> BuildColumns33(ColumnsBuilder table)
            {
                // Argument order is the contract here: each tuple slot matches the column at the
                // same position below. Reordering, adding or removing a column shifts every later
                // slot. Only the SQL type, length and nullability are set here. The non-nullable
                // columns, such as the leading uniqueidentifier, the int columns and the two bit
                // flags, reject NULL, while the nullable bigint, string and datetime2 columns
                // accept it.
                return new ColumnBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(max)", nullable: true),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<DateTime>(type: "datetime2", nullable: true));
            }
        }
    }
}
