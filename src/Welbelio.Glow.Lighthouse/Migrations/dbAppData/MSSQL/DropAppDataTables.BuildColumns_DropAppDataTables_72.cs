/*
 * Builds thirty SQL Server column definitions for an Entity Framework Core migration and returns
 * them together as one value. The method takes a ColumnsBuilder, calls Column on it once per
 * column in a fixed order, and packs the resulting builders into an OperationBuilderTuple4 in that
 * same order. Nothing is kept between calls, so each call returns new builders. No column names
 * are passed, so a builder is told apart only by its position in the result.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns the thirty AddColumnOperation builders with column1 in the first slot and
            /// column30 in the last. Every one comes from a Column call on the table argument.
            /// </summary>
            internal OperationBuilderTuple4<
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns_DropAppDataTables_72(ColumnsBuilder table)
            {
                // Every value-type column here is declared nullable: false, which becomes NOT NULL
                // in the generated SQL. Among the numeric columns, only column26 and column30
                // allow NULL.
                var column1 = table.Column<Guid>(type: "uniqueidentifier", nullable: false);
                var column2 = table.Column<long>(type: "bigint", nullable: false);
                var column3 = table.Column<int>(type: "int", nullable: false);
                var column4 = table.Column<int>(type: "int", nullable: false);
                var column5 = table.Column<int>(type: "int", nullable: false);
                var column6 = table.Column<int>(type: "int", nullable: false);
                var column7 = table.Column<long>(type: "bigint", nullable: false);
                // The type string is nvarchar(max), and the explicit type string decides the SQL
                // column type. The maxLength of 4096 is kept on the operation but does not narrow
                // that type.
                var column8 = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true);
                // This is a binary column of type varbinary(max) with a maxLength of 16777216,
                // which is 16 × 1024 × 1024 bytes (16 MiB). column11 has the same shape.
                var column9 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                var column10 = table.Column<int>(type: "int", nullable: false);
                var column11 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                var column12 = table.Column<long>(type: "bigint", nullable: false);
                var column13 = table.Column<int>(type: "int", nullable: false);
                var column14 = table.Column<int>(type: "int", nullable: false);
                var column15 = table.Column<int>(type: "int", nullable: false);
                var column16 = table.Column<int>(type: "int", nullable: false);
                // Here the type and maxLength agree: nvarchar(1024) with a maxLength of 1024.
                // column23 repeats this, and columns 21, 22 and 24 follow the same pattern at 32,
                // 32 and 256.
                var column17 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var column18 = table.Column<int>(type: "int", nullable: false);
                // This column and column20 are both nvarchar(max) with a maxLength of 262144,
                // which is 256 × 1024 characters.
                var column19 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                var column20 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                var column21 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var column22 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var column23 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var column24 = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true);
                var column25 = table.Column<long>(type: "bigint", nullable: false);
                // Unlike the bigint columns around it, this one and column30 are nullable, so they
                // can hold NULL.
                var column26 = table.Column<long>(type: "bigint", nullable: true);
                var column27 = table.Column<long>(type: "bigint", nullable: false);
                var column28 = table.Column<long>(type: "bigint", nullable: false);
                var column29 = table.Column<long>(type: "bigint", nullable: false);
                var column30 = table.Column<long>(type: "bigint", nullable: true);

                // The arguments must follow the order of the type parameters. All thirty slots
                // have the same type, so swapping two arguments would move a column definition
                // into another slot with no compiler error.
                return new OperationBuilderTuple4<
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    column1, column2, column3, column4, column5,
                    column6, column7, column8, column9, column10,
                    column11, column12, column13, column14, column15,
                    column16, column17, column18, column19, column20,
                    column21, column22, column23, column24, column25,
                    column26, column27, column28, column29, column30);
            }
        }
    }
}
