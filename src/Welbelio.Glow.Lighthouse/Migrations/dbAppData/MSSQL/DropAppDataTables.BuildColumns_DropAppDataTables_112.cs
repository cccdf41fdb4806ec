/*
 * Defines the thirty columns of one SQL Server table for the DropAppDataTables migration, using
 * the ColumnsBuilder that the caller passes in. Each table.Column call returns an operation
 * builder for one AddColumnOperation. The method returns all thirty builders in one
 * OperationBuilderTuple4, in the order column01 to column30.
 */
#region

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

#endregion

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;
public partial class DropAppDataTables : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Needs a ColumnsBuilder supplied by a table-building call. In the shown code it only
        /// creates the column builders and sets no names, keys or defaults.
        /// </summary>
        internal OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                                        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                                        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_DropAppDataTables_112 (ColumnsBuilder table)
        {
            // Each store type is given explicitly as a SQL Server type name, so EF Core creates
            // the column with that exact type instead of mapping one from the CLR type. The CLR
            // type is still recorded on the operation.
            var column01 = table.Column<Guid> (type: "uniqueidentifier", nullable: false);
            var column02 = table.Column<long> (type: "bigint", nullable: false);
            var column03 = table.Column<int> (type: "int", nullable: false);
            var column04 = table.Column<int> (type: "int", nullable: false);
            var column05 = table.Column<int> (type: "int", nullable: false);
            var column06 = table.Column<int> (type: "int", nullable: false);
            var column07 = table.Column<long> (type: "bigint", nullable: false);
            // The column is created as nvarchar(max), the explicit type string. The maxLength of
            // 4096 is recorded on the operation next to that type.
            var column08 = table.Column<string> (type: "nvarchar(max)", maxLength: 4096, nullable: true);
            // Because of #nullable disable, the byte[] and string columns carry no ? annotation.
            // Whether they accept NULL comes only from the nullable argument.
            var column09 = table.Column<byte[]> (type: "varbinary(max)", maxLength: 16777216, nullable: true);
            var column10 = table.Column<int> (type: "int", nullable: false);
            var column11 = table.Column<byte[]> (type: "varbinary(max)", maxLength: 16777216, nullable: true);
            var column12 = table.Column<long> (type: "bigint", nullable: false);
            var column13 = table.Column<int> (type: "int", nullable: false);
            var column14 = table.Column<int> (type: "int", nullable: false);
            var column15 = table.Column<int> (type: "int", nullable: false);
            var column16 = table.Column<int> (type: "int", nullable: false);
            var column17 = table.Column<string> (type: "nvarchar(1024)", maxLength: 1024, nullable: true);
            var column18 = table.Column<int> (type: "int", nullable: false);
            // column19 and column20 have the same definition: nvarchar(max) with a recorded
            // maxLength of 262144.
            var column19 = table.Column<string> (type: "nvarchar(max)", maxLength: 262144, nullable: true);
            var column20 = table.Column<string> (type: "nvarchar(max)", maxLength: 262144, nullable: true);
            var column21 = table.Column<string> (type: "nvarchar(32)", maxLength: 32, nullable: true);
            var column22 = table.Column<string> (type: "nvarchar(32)", maxLength: 32, nullable: true);
            var column23 = table.Column<string> (type: "nvarchar(1024)", maxLength: 1024, nullable: true);
            var column24 = table.Column<string> (type: "nvarchar(256)", maxLength: 256, nullable: true);
            var column25 = table.Column<long> (type: "bigint", nullable: false);
            // column26 and column30 are the only bigint columns that allow NULL, even though their
            // generic argument is still long. The nullable flag sets the SQL NULL constraint, not
            // the CLR type.
            var column26 = table.Column<long> (type: "bigint", nullable: true);
            var column27 = table.Column<long> (type: "bigint", nullable: false);
            var column28 = table.Column<long> (type: "bigint", nullable: false);
            var column29 = table.Column<long> (type: "bigint", nullable: false);
            var column30 = table.Column<long> (type: "bigint", nullable: true);

            // The arguments must stay in the same order as the type parameters. Every slot has the
            // same ColumnBuilder type, so swapping two columns would still compile and would
            // silently pair each builder with the wrong position.
            return new OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                                              ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                                              ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> (
                column01, column02, column03, column04, column05, column06, column07, column08, column09, column10,
                column11, column12, column13, column14, column15, column16, column17, column18, column19, column20,
                column21, column22, column23, column24, column25, column26, column27, column28, column29, column30);
        }
    }
}
