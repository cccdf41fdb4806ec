/*
 * Declares 24 SQL Server column definitions on a supplied ColumnsBuilder and hands them back, in
 * declaration order, inside a single ColumnBuilderTuple2 value. Each builder comes from
 * table.Column with an explicit store type and nullability, and some string columns also get a
 * maxLength. None of them is given a name or a default value here. The method keeps no state and
 * sends nothing to a database itself. It only creates AddColumnOperation builders, and SQL is
 * generated later by whatever consumes the returned tuple.
 */
#nullable disable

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
            /// The return type has one OperationBuilder&lt;AddColumnOperation&gt; type argument per
            /// column, 24 in all. Adding or removing a column therefore means changing this
            /// signature, the local variables and the constructor call in the return statement
            /// together.
            /// </summary>
            internal global::ColumnBuilderTuple2<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns28(ColumnsBuilder table)
            {
                // The first column is a non-nullable uniqueidentifier mapped to Guid. Because it
                // is NOT NULL and has no default here, every inserted row must supply a value for
                // it.
                OperationBuilder<AddColumnOperation> column1 = table.Column<System.Guid>(
                                    type: "uniqueidentifier",
                                    nullable: false);

                OperationBuilder<AddColumnOperation> column2 = table.Column<long>(
                                    type: "bigint",
                                    nullable: false);

                // Three int columns in a row (column3 to column5) have identical definitions. They
                // are told apart only by their position in the returned tuple.
                OperationBuilder<AddColumnOperation> column3 = table.Column<int>(
                                    type: "int",
                                    nullable: false);

                OperationBuilder<AddColumnOperation> column4 = table.Column<int>(
                                    type: "int",
                                    nullable: false);

                OperationBuilder<AddColumnOperation> column5 = table.Column<int>(
                                    type: "int",
                                    nullable: false);

                // The explicit type nvarchar(max) is what the SQL Server generator uses for the
                // column, while maxLength: 4096 is recorded on the operation alongside it. They
                // are separate settings, so changing one leaves the other as it is.
                OperationBuilder<AddColumnOperation> column6 = table.Column<string>(
                                    type: "nvarchar(max)",
                                    maxLength: 4096,
                                    nullable: true);

                OperationBuilder<AddColumnOperation> column7 = table.Column<long>(
                                    type: "bigint",
                                    nullable: false);

                // Here the store type nvarchar(32) and maxLength: 32 agree with each other.
                // column9 repeats this definition exactly.
                OperationBuilder<AddColumnOperation> column8 = table.Column<string>(
                                    type: "nvarchar(32)",
                                    maxLength: 32,
                                    nullable: true);

                OperationBuilder<AddColumnOperation> column9 = table.Column<string>(
                                    type: "nvarchar(32)",
                                    maxLength: 32,
                                    nullable: true);

                OperationBuilder<AddColumnOperation> column10 = table.Column<string>(
                                    type: "nvarchar(2048)",
                                    maxLength: 2048,
                                    nullable: true);

                OperationBuilder<AddColumnOperation> column11 = table.Column<int>(
                                    type: "int",
                                    nullable: false);

                // column12 and column13 pair the CLR type long with a bigint column that can hold
                // NULL, and column20 follows the same pattern. The remaining bigint columns are
                // all NOT NULL.
                OperationBuilder<AddColumnOperation> column12 = table.Column<long>(
                                    type: "bigint",
                                    nullable: true);

                OperationBuilder<AddColumnOperation> column13 = table.Column<long>(
                                    type: "bigint",
                                    nullable: true);

                // Unlike column6, this nvarchar(max) column has no maxLength, so the operation
                // records no length limit at all.
                OperationBuilder<AddColumnOperation> column14 = table.Column<string>(
                                    type: "nvarchar(max)",
                                    nullable: true);

                // Two non-nullable bit columns map to bool, and SQL Server stores their values as
                // 0 or 1.
                OperationBuilder<AddColumnOperation> column15 = table.Column<bool>(
                                    type: "bit",
                                    nullable: false);

                OperationBuilder<AddColumnOperation> column16 = table.Column<bool>(
                                    type: "bit",
                                    nullable: false);

                OperationBuilder<AddColumnOperation> column17 = table.Column<long>(
                                    type: "bigint",
                                    nullable: false);

                OperationBuilder<AddColumnOperation> column18 = table.Column<string>(
                                    type: "nvarchar(256)",
                                    maxLength: 256,
                                    nullable: true);

                OperationBuilder<AddColumnOperation> column19 = table.Column<long>(
                                    type: "bigint",
                                    nullable: false);

                OperationBuilder<AddColumnOperation> column20 = table.Column<long>(
                                    type: "bigint",
                                    nullable: true);

                OperationBuilder<AddColumnOperation> column21 = table.Column<long>(
                                    type: "bigint",
                                    nullable: false);

                OperationBuilder<AddColumnOperation> column22 = table.Column<long>(
                                    type: "bigint",
                                    nullable: false);

                OperationBuilder<AddColumnOperation> column23 = table.Column<long>(
                                    type: "bigint",
                                    nullable: false);

                // This is the only date column. It is a nullable datetime2, so rows may leave it
                // empty, and it ends the 24-column sequence.
                OperationBuilder<AddColumnOperation> column24 = table.Column<System.DateTime>(
                                    type: "datetime2",
                                    nullable: true);

                // Arguments are passed in the order the locals were declared, so tuple position n
                // holds columnN. All 24 arguments share one type, so swapping two of them here
                // compiles without error but changes which definition a consumer finds in each
                // slot.
                return new global::ColumnBuilderTuple2<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(column1, column2, column3, column4, column5, column6, column7, column8, column9, column10, column11, column12, column13, column14, column15, column16, column17, column18, column19, column20, column21, column22, column23, column24);
            }
        }
    }
}
