/*
 * Builds the column set for one table of an Entity Framework Core migration on SQL Server. One
 * method asks the given ColumnsBuilder for twenty-four column builders, each fixing only store
 * type, length where one applies, and nullability, then packs them in a fixed order into one
 * ColumnBuilderTuple2 value for the caller.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builders are passed to the constructor in the order they are created, so inserting
            /// or reordering a line shifts every later position. No name argument is given, so each
            /// builder carries only type, length and nullability, and its position in the tuple is
            /// what tells them apart here.
            /// </summary>
            internal ColumnBuilderTuple2<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineColumns59(ColumnsBuilder table)
            {
                // Value-type columns such as this uniqueidentifier and the int and bit columns are
                // declared nullable: false, so the generated SQL marks them NOT NULL.
                var column1 = table.Column<Guid>(type: "uniqueidentifier", nullable: false);
                var column2 = table.Column<long>(type: "bigint", nullable: false);
                var column3 = table.Column<int>(type: "int", nullable: false);
                var column4 = table.Column<int>(type: "int", nullable: false);
                var column5 = table.Column<int>(type: "int", nullable: false);
                // The explicit type string nvarchar(max) is what EF Core writes into the SQL,
                // while the 4096 maxLength is kept on the operation as metadata.
                var column6 = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true);
                var column7 = table.Column<long>(type: "bigint", nullable: false);
                var column8 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var column9 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var column10 = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true);
                var column11 = table.Column<int>(type: "int", nullable: false);
                // Columns 12, 13 and 20 are bigint with nullable: true, so they accept NULL even
                // though the type argument is plain long; the nullable flag, not the type
                // argument, sets the SQL nullability.
                var column12 = table.Column<long>(type: "bigint", nullable: true);
                var column13 = table.Column<long>(type: "bigint", nullable: true);
                // Unlike column 6, this nvarchar(max) has no maxLength, so the operation records
                // no length.
                var column14 = table.Column<string>(type: "nvarchar(max)", nullable: true);
                var column15 = table.Column<bool>(type: "bit", nullable: false);
                var column16 = table.Column<bool>(type: "bit", nullable: false);
                var column17 = table.Column<long>(type: "bigint", nullable: false);
                var column18 = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true);
                var column19 = table.Column<long>(type: "bigint", nullable: false);
                var column20 = table.Column<long>(type: "bigint", nullable: true);
                var column21 = table.Column<long>(type: "bigint", nullable: false);
                var column22 = table.Column<long>(type: "bigint", nullable: false);
                var column23 = table.Column<long>(type: "bigint", nullable: false);
                // The only datetime2 column is nullable.
                var column24 = table.Column<DateTime>(type: "datetime2", nullable: true);

                // The twenty-four arguments map one to one onto the twenty-four type parameters,
                // so the builder count and the type parameter count must change together for this
                // to compile.
                return new ColumnBuilderTuple2<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    column1, column2, column3, column4, column5, column6, column7, column8,
                    column9, column10, column11, column12, column13, column14, column15, column16,
                    column17, column18, column19, column20, column21, column22, column23, column24);
            }
        }
    }
}
