/*
 * Defines one fixed set of 30 SQL Server column definitions for a table used by the
 * DropAppDataTables migration and returns them together as a single tuple. The method takes the
 * ColumnsBuilder supplied by the caller and calls Column once per column, so each resulting
 * AddColumnOperation builder belongs to that table. No column names are passed here, so each
 * column is identified only by its position in the returned tuple.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using ColumnTuple = OperationBuilderTuple4<
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Produces a new set of column builders on every call, each registered on the given
            /// table builder. The order of the arguments below is the contract with the tuple's
            /// thirty slots, so inserting, removing or swapping a line shifts every later column.
            /// </summary>
            internal ColumnTuple BuildColumns_DropAppDataTables_80(ColumnsBuilder table)
            {
                // Each SQL type is set explicitly by the type string, and maxLength is recorded
                // next to it on the operation. So a column can be nvarchar(max) or varbinary(max)
                // while still carrying a limit such as 4096 or 16777216. Value-type columns are
                // non-nullable except the two nullable bigint columns, the 26th and the 30th.
                // Every string and byte-array column allows null.
                return new ColumnTuple(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true));
            }
        }
    }
}
