/*
 * Builds the column definitions for one table in an Entity Framework Core SQL Server migration.
 * The columns are returned as a single generic row object rather than being created inline. The
 * method takes the ColumnsBuilder that a table-creation call supplies and returns one
 * AddColumnOperation builder per column, so the caller can refer to individual columns afterwards.
 */
#pragma warning disable CA1861 // Avoid constant arrays as arguments
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#pragma warning restore CA1861 // Avoid constant arrays as arguments

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <summary>
        /// The result holds eighteen column builders, all of the same builder type. Their position
        /// alone decides which row field each one lands in, so reordering, adding or removing an
        /// argument shifts every later column and also requires changing the type arguments.
        /// </summary>
        private static MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                                       ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                                       ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> CreateMachineStateColumns(ColumnsBuilder table)
        {
            // The first column is a non-nullable bigint with SQL Server identity seed 1 and
            // increment 1. The text and binary columns are nullable and everything else is
            // required. The nvarchar(max) and varbinary(max) columns still carry a maxLength,
            // which is recorded on the operation while the store type stays max.
            return new MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                                       ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                                       ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<bool>(type: "bit", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                table.Column<int>(type: "int", nullable: false),
                table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                table.Column<int>(type: "int", nullable: false),
                table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                table.Column<int>(type: "int", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<long>(type: "bigint", nullable: false));
        }
    }
}
