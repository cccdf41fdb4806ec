/*
 * Builds the column list for one table in the DropAppDataTables migration on SQL Server. Each
 * `table.Column<T>` call on the given `ColumnsBuilder` yields one add-column operation builder,
 * and the method hands all thirty back together. The alias `ColumnOperation` stands for
 * `OperationBuilder<AddColumnOperation>`. The method keeps no state, so each call makes fresh
 * builders.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns the thirty builders in declaration order, so position N of the tuple holds
            /// `columnNN`. Any code reading the tuple by position depends on this order, so
            /// inserting or reordering columns shifts every later slot.
            /// </summary>
            internal global::OperationBuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildColumns_DropAppDataTables_95(ColumnsBuilder table)
            {
                // Every column passes an explicit store type, so the SQL Server type string is
                // used as written rather than inferred from the CLR type.
                var column01 = table.Column<Guid>(type: "uniqueidentifier", nullable: false);
                var column02 = table.Column<long>(type: "bigint", nullable: false);
                var column03 = table.Column<int>(type: "int", nullable: false);
                var column04 = table.Column<int>(type: "int", nullable: false);
                var column05 = table.Column<int>(type: "int", nullable: false);
                var column06 = table.Column<int>(type: "int", nullable: false);
                var column07 = table.Column<long>(type: "bigint", nullable: false);
                // The explicit `nvarchar(max)` type takes precedence over `maxLength` when SQL is
                // generated. The 4096 limit is only recorded on the operation and does not narrow
                // the column.
                var column08 = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true);
                // 16777216 is 2^24 bytes (16 MiB), recorded as the limit for this `varbinary(max)`
                // column. `column11` uses the same type and limit.
                var column09 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                var column10 = table.Column<int>(type: "int", nullable: false);
                var column11 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                var column12 = table.Column<long>(type: "bigint", nullable: false);
                var column13 = table.Column<int>(type: "int", nullable: false);
                var column14 = table.Column<int>(type: "int", nullable: false);
                var column15 = table.Column<int>(type: "int", nullable: false);
                var column16 = table.Column<int>(type: "int", nullable: false);
                var column17 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var column18 = table.Column<int>(type: "int", nullable: false);
                // 262144 is 256 × 1024 characters. Both this column and `column20` keep
                // `nvarchar(max)` as their SQL type.
                var column19 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                var column20 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                var column21 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var column22 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var column23 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var column24 = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true);
                var column25 = table.Column<long>(type: "bigint", nullable: false);
                // Nullability here comes from the `nullable` argument, not from the CLR type. A
                // `long` column can therefore be declared NULL-able, as here and for `column30`.
                var column26 = table.Column<long>(type: "bigint", nullable: true);
                var column27 = table.Column<long>(type: "bigint", nullable: false);
                var column28 = table.Column<long>(type: "bigint", nullable: false);
                var column29 = table.Column<long>(type: "bigint", nullable: false);
                var column30 = table.Column<long>(type: "bigint", nullable: true);
                // The target-typed `new` builds the declared tuple type, and arguments bind to its
                // slots by position.
                return new(column01, column02, column03, column04, column05, column06, column07, column08, column09, column10, column11, column12, column13, column14, column15, column16, column17, column18, column19, column20, column21, column22, column23, column24, column25, column26, column27, column28, column29, column30);
            }
        }
    }
}
