/*
 * Describes, for a SQL Server migration, the store types and nullability of 24 columns on the
 * given ColumnsBuilder, and returns the 24 resulting AddColumnOperation builders together in one
 * ColumnBuilderTuple2. No column names are set here, so each column is identified only by its
 * position in the returned value.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The 24 type arguments match the 24 Column calls below one for one, so adding or
            /// removing a column means changing the type list, the argument list and their
            /// positions together.
            /// </summary>
            internal ColumnBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineColumns57(ColumnsBuilder table)
            {
                // Argument order fixes each builder's slot: swapping two lines of the same type
                // still compiles but silently moves a column's type and nullability to the other
                // slot.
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
