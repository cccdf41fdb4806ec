/*
 * Declares the twenty-four columns of one table in a SQL Server migration, each as an Entity
 * Framework Core column builder made from the ColumnsBuilder the caller passes in. The method
 * returns all twenty-four together in one ColumnBuilderTuple2 value, in the same fixed order as
 * the constructor's arguments.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public partial class DropAppDataTables : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// The return type lists twenty-four identical type arguments, one for each column call in
        /// the body. Adding or removing a column means editing this list and the list at the return
        /// together, because the constructed value must match the declared type.
        /// </summary>
        internal ColumnBuilderTuple2<
            ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
            ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
            ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
            ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
            ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
            ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> DefineColumns49(ColumnsBuilder table)
        {
            // Each call sets only a store type and whether the column is nullable; no column name
            // is given here. The nvarchar columns state lengths of 32, 256 and 2048 that match
            // their maxLength. Of the two nvarchar(max) columns, one also carries a maxLength of
            // 4096 and the other carries none. Ten columns allow nulls, including every string
            // column, three of the ten bigint columns and the datetime2 column. The
            // uniqueidentifier, int and bit columns are all required.
            return new ColumnBuilderTuple2<
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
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
