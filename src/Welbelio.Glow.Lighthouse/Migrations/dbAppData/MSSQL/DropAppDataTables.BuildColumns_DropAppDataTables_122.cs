/*
 * Describes the thirty columns of one SQL Server table for the DropAppDataTables migration and
 * hands them back, in order, in a single OperationBuilderTuple4. Each column is built with a
 * ColumnsBuilder.Column call that fixes its CLR type, SQL Server store type, nullability and, for
 * some columns, a maximum length. The method only creates the builders and keeps no state, so the
 * order of the returned items is what ties each column to its position for the caller.
 */
#nullable disable
#pragma warning disable CS1573
#pragma warning disable CS8602
#pragma warning disable CS0162

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// No column name is passed to any Column call, so the names have to come from whatever
            /// consumes the returned builders; the method itself only sets types, lengths and
            /// nullability.
            /// </summary>
            internal OperationBuilderTuple4<
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildColumns_DropAppDataTables_122(ColumnsBuilder table)
            {
                // The only Guid column, stored as a non-nullable uniqueidentifier.
                var column1 = table.Column<Guid>(
                    type: "uniqueidentifier",
                    nullable: false);
                var column2 = table.Column<long>(
                    type: "bigint",
                    nullable: false);
                var column3 = table.Column<int>(
                    type: "int",
                    nullable: false);
                var column4 = table.Column<int>(
                    type: "int",
                    nullable: false);
                var column5 = table.Column<int>(
                    type: "int",
                    nullable: false);
                var column6 = table.Column<int>(
                    type: "int",
                    nullable: false);
                var column7 = table.Column<long>(
                    type: "bigint",
                    nullable: false);
                // The explicit store type nvarchar(max) decides the SQL column. The maxLength of
                // 4096 is kept on the operation as metadata but does not size the column here.
                var column8 = table.Column<string>(
                    type: "nvarchar(max)",
                    maxLength: 4096,
                    nullable: true);
                // The maxLength 16777216 is 16 × 1024 × 1024, so 16 MiB. The column itself is
                // varbinary(max) and nullable, so rows may hold no payload.
                var column9 = table.Column<byte[]>(
                    type: "varbinary(max)",
                    maxLength: 16777216,
                    nullable: true);
                var column10 = table.Column<int>(
                    type: "int",
                    nullable: false);
                // Uses the same varbinary(max) type, 16 MiB maxLength and nullability as column9;
                // changing one of them does not change the other.
                var column11 = table.Column<byte[]>(
                    type: "varbinary(max)",
                    maxLength: 16777216,
                    nullable: true);
                var column12 = table.Column<long>(
                    type: "bigint",
                    nullable: false);
                var column13 = table.Column<int>(
                    type: "int",
                    nullable: false);
                var column14 = table.Column<int>(
                    type: "int",
                    nullable: false);
                var column15 = table.Column<int>(
                    type: "int",
                    nullable: false);
                var column16 = table.Column<int>(
                    type: "int",
                    nullable: false);
                // Unlike column8, the store type nvarchar(1024) matches maxLength, so the database
                // enforces the 1024-character limit.
                var column17 = table.Column<string>(
                    type: "nvarchar(1024)",
                    maxLength: 1024,
                    nullable: true);
                var column18 = table.Column<int>(
                    type: "int",
                    nullable: false);
                // The maxLength 262144 is 256 × 1024. It is again paired with nvarchar(max), so
                // SQL Server does not enforce it.
                var column19 = table.Column<string>(
                    type: "nvarchar(max)",
                    maxLength: 262144,
                    nullable: true);
                var column20 = table.Column<string>(
                    type: "nvarchar(max)",
                    maxLength: 262144,
                    nullable: true);
                // Here nvarchar(32) and maxLength 32 agree, as they do for column22.
                var column21 = table.Column<string>(
                    type: "nvarchar(32)",
                    maxLength: 32,
                    nullable: true);
                var column22 = table.Column<string>(
                    type: "nvarchar(32)",
                    maxLength: 32,
                    nullable: true);
                var column23 = table.Column<string>(
                    type: "nvarchar(1024)",
                    maxLength: 1024,
                    nullable: true);
                // This is the only nvarchar(256) column; its maxLength also matches the store
                // type.
                var column24 = table.Column<string>(
                    type: "nvarchar(256)",
                    maxLength: 256,
                    nullable: true);
                var column25 = table.Column<long>(
                    type: "bigint",
                    nullable: false);
                // This is the first nullable bigint. Columns 25, 27, 28 and 29 around it are
                // non-nullable, so the nullability must be checked one column at a time.
                var column26 = table.Column<long>(
                    type: "bigint",
                    nullable: true);
                var column27 = table.Column<long>(
                    type: "bigint",
                    nullable: false);
                var column28 = table.Column<long>(
                    type: "bigint",
                    nullable: false);
                var column29 = table.Column<long>(
                    type: "bigint",
                    nullable: false);
                // This is the last column and is nullable like column26.
                var column30 = table.Column<long>(
                    type: "bigint",
                    nullable: true);

                // The tuple's type parameters and constructor arguments are positional. Column N
                // becomes item N, so inserting or removing a column moves every later item and has
                // to be matched wherever the items are read.
                return new OperationBuilderTuple4<
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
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
