/*
 * Builds the column list of one SQL Server table for the DropAppDataTables migration as thirty
 * add-column builders packed into a single typed tuple. The static method takes the ColumnsBuilder
 * that EF Core hands to a table definition, calls Column once per column, and returns all thirty
 * builders in call order. The method only describes the columns; it creates no table itself.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <summary>
        /// Returns thirty builders whose slot order matches the order of the Column calls below.
        /// Anything that reads this tuple by position depends on that order, so inserting, removing
        /// or reordering a call shifts every later slot and changes the return type. The
        /// AddColumnBuilder alias keeps the thirty type arguments readable.
        /// </summary>
        private static OperationBuilderTuple4<
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> ColumnDefinitions_DropAppDataTables_105(ColumnsBuilder table)
        {
            // Every value-type column is NOT NULL except two bigint columns, the 26th and the
            // 30th. Every string and byte[] column allows NULL. The explicit type string sets the
            // SQL Server store type. Where it says (max), for example nvarchar(max) with maxLength
            // 4096 or varbinary(max) with maxLength 16777216, the column itself is not bounded by
            // that length. The maxLength value is only recorded on the operation. Where the type
            // has a size, such as nvarchar(1024), nvarchar(256) or nvarchar(32), maxLength repeats
            // that same size.
            return new OperationBuilderTuple4<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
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
