/*
 * Describes the thirty columns of one SQL Server table as EF Core add-column operation builders
 * and returns them together in one positional tuple. Each builder comes from
 * ColumnsBuilder.Column<T>, which pairs a CLR type with an explicit store type and a nullability
 * flag. No column name is set here. The caller supplies the ColumnsBuilder and receives the
 * builders in declaration order, so a column is identified only by its position in the tuple.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Takes the table's ColumnsBuilder and returns a thirty-slot tuple whose slot n holds
            /// the builder for column n. Adding, removing or reordering a column means changing the
            /// type argument list, the locals and the constructor call together, since all three
            /// must keep the same length and order.
            /// </summary>
            internal global::OperationBuilderTuple4<
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns_DropAppDataTables_81(ColumnsBuilder table)
            {
                // The first column is a non-nullable Guid stored as uniqueidentifier. Each column
                // declared with nullable: false becomes a NOT NULL column, so every inserted row
                // must supply a value for it.
                OperationBuilder<AddColumnOperation> column1 = table.Column<Guid>(type: "uniqueidentifier", nullable: false);
                OperationBuilder<AddColumnOperation> column2 = table.Column<long>(type: "bigint", nullable: false);
                OperationBuilder<AddColumnOperation> column3 = table.Column<int>(type: "int", nullable: false);
                OperationBuilder<AddColumnOperation> column4 = table.Column<int>(type: "int", nullable: false);
                OperationBuilder<AddColumnOperation> column5 = table.Column<int>(type: "int", nullable: false);
                OperationBuilder<AddColumnOperation> column6 = table.Column<int>(type: "int", nullable: false);
                OperationBuilder<AddColumnOperation> column7 = table.Column<long>(type: "bigint", nullable: false);
                // The store type nvarchar(max) is given explicitly, so the SQL column is unbounded
                // even though maxLength records 4096. The generated DDL takes the column type from
                // the type string, so changing maxLength alone does not change the column.
                OperationBuilder<AddColumnOperation> column8 = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true);
                // Binary payload column: varbinary(max) with a recorded maxLength of 16777216
                // bytes (16 × 1024 × 1024), nullable so rows can leave it empty.
                OperationBuilder<AddColumnOperation> column9 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                OperationBuilder<AddColumnOperation> column10 = table.Column<int>(type: "int", nullable: false);
                OperationBuilder<AddColumnOperation> column11 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                OperationBuilder<AddColumnOperation> column12 = table.Column<long>(type: "bigint", nullable: false);
                OperationBuilder<AddColumnOperation> column13 = table.Column<int>(type: "int", nullable: false);
                OperationBuilder<AddColumnOperation> column14 = table.Column<int>(type: "int", nullable: false);
                OperationBuilder<AddColumnOperation> column15 = table.Column<int>(type: "int", nullable: false);
                OperationBuilder<AddColumnOperation> column16 = table.Column<int>(type: "int", nullable: false);
                // Unlike the max columns, nvarchar(1024) bounds the column in the database itself,
                // and its maxLength matches the type string. SQL Server therefore rejects values
                // longer than 1024 characters.
                OperationBuilder<AddColumnOperation> column17 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                OperationBuilder<AddColumnOperation> column18 = table.Column<int>(type: "int", nullable: false);
                // These are two nvarchar(max) text columns with maxLength 262144 (256 × 1024
                // characters). As with column8, the limit is recorded on the operation but not
                // enforced by the column type.
                OperationBuilder<AddColumnOperation> column19 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                OperationBuilder<AddColumnOperation> column20 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                // These are short bounded strings. nvarchar(32) holds at most 32 UTF-16 code units
                // at 2 bytes each, so at most 64 bytes of data.
                OperationBuilder<AddColumnOperation> column21 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                OperationBuilder<AddColumnOperation> column22 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                OperationBuilder<AddColumnOperation> column23 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                OperationBuilder<AddColumnOperation> column24 = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true);
                OperationBuilder<AddColumnOperation> column25 = table.Column<long>(type: "bigint", nullable: false);
                // column26 and column30 are the only nullable bigint columns. The CLR type stays
                // long because Column<long> takes nullability from the nullable argument, not from
                // the type, and the column is emitted as a NULL-able bigint.
                OperationBuilder<AddColumnOperation> column26 = table.Column<long>(type: "bigint", nullable: true);
                OperationBuilder<AddColumnOperation> column27 = table.Column<long>(type: "bigint", nullable: false);
                OperationBuilder<AddColumnOperation> column28 = table.Column<long>(type: "bigint", nullable: false);
                OperationBuilder<AddColumnOperation> column29 = table.Column<long>(type: "bigint", nullable: false);
                OperationBuilder<AddColumnOperation> column30 = table.Column<long>(type: "bigint", nullable: true);
                // The constructor is positional, so column1 through column30 must be passed in the
                // same order as the type arguments. Because every slot has the same builder type,
                // swapping two arguments still compiles and silently moves a column to another
                // position.
                return new global::OperationBuilderTuple4<
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    column1, column2, column3, column4, column5, column6, column7, column8, column9, column10,
                    column11, column12, column13, column14, column15, column16, column17, column18, column19, column20,
                    column21, column22, column23, column24, column25, column26, column27, column28, column29, column30);
            }
        }
    }
}
