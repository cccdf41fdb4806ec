/*
 * Declares thirty SQL Server columns for an Entity Framework Core migration and hands them back as
 * one typed group. A caller passes in the ColumnsBuilder from a table-building step. Each
 * table.Column call adds one column operation to that builder. The returned builders sit in the
 * group in the same order as the calls below. The columns are one uniqueidentifier, nine bigint,
 * ten int, eight nvarchar and two varbinary.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;




#nullable disable




namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public partial class DropAppDataTables : Migration
{
    [Serializable]
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// The return type lists thirty ColumnBuilder type arguments, one for each Column call in
        /// the body. Adding or removing a column means changing this list, the constructor's type
        /// arguments and the argument list together, or the code will not compile. Callers that
        /// read the builders by position depend on this order staying the same.
        /// </summary>
        internal global::OperationBuilderTuple4<
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineColumns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
        {
            // The explicit type strings set the SQL Server store type, so the maxLength values on
            // the nvarchar(max) and varbinary(max) columns do not narrow them in the database.
            // Those are the 4096 and 262144 string columns and the 16777216 byte columns. Twelve
            // columns allow null: all eight strings, both byte arrays, and the 26th and 30th
            // bigint. The other eighteen are NOT NULL.
            return new global::OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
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
