#pragma warning disable CS8981, CA1707
#pragma warning disable CA1861

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;


/// <inheritdoc />
public partial class DropAppDataTables : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Takes the builder that a table operation passes in and returns the column builders in
        /// argument order. None of the calls gives a column name, so a builder's slot in the tuple
        /// is the only thing tying it to a column. Reordering, inserting or removing an argument
        /// shifts every later column into a different slot.
        /// </summary>
        internal global::OperationBuilderTuple4<
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_DropAppDataTables_111(ColumnsBuilder table)
        {
            // Store types follow SQL Server size limits: nvarchar(n) stops at 4000 characters and
            // varbinary(n) at 8000 bytes. A maxLength of 4096 or 262144 characters, or 16777216
            // bytes, therefore needs the max type, while lengths 1024, 256 and 32 fit as
            // nvarchar(n). Every string and byte array column is nullable. The value-type columns
            // are non-nullable except the twenty-sixth and thirtieth, both bigint.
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
