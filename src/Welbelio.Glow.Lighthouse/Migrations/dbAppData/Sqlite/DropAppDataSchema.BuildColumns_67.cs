/*
 * Builds one set of thirty column definitions for a SQLite table in an Entity Framework Core
 * migration and hands them back as a single value. The nested ColumnDefinitions class holds the
 * builder method, which takes the ColumnsBuilder of a table being created and calls Column once
 * per column. Each definition sets only a store type, an optional maxLength and nullability; no
 * column name is given here. The definitions come back in positional order, so whatever reads the
 * result picks out each column by its place in the tuple.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns the thirty AddColumnOperation builders in the same order they are declared
            /// below, so column1 is the first tuple slot and column30 the last. Inserting, removing
            /// or reordering a line shifts every later slot and pairs the wrong definition with
            /// whatever the caller binds to that position.
            /// </summary>
            internal global::OperationBuilderTuple4<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns_67(ColumnsBuilder table)
            {
                // SQLite has no native GUID type, so the Guid value is declared as TEXT.
                var column1 = table.Column<Guid>(type: "TEXT", nullable: false);
                // Both long and int map to SQLite INTEGER. The CLR type given here still decides
                // how Entity Framework reads the value back.
                var column2 = table.Column<long>(type: "INTEGER", nullable: false);
                var column3 = table.Column<int>(type: "INTEGER", nullable: false);
                var column4 = table.Column<int>(type: "INTEGER", nullable: false);
                var column5 = table.Column<int>(type: "INTEGER", nullable: false);
                var column6 = table.Column<int>(type: "INTEGER", nullable: false);
                var column7 = table.Column<long>(type: "INTEGER", nullable: false);
                // Declared strings carry a maxLength in the operation, but the store type is plain
                // TEXT. For example, 4096 is recorded as metadata on this column and does not
                // appear in the type name.
                var column8 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
                // Byte arrays are stored as BLOB; 16777216 is 2 to the 24th power, the same bound
                // used for column11.
                var column9 = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true);
                var column10 = table.Column<int>(type: "INTEGER", nullable: false);
                var column11 = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true);
                var column12 = table.Column<long>(type: "INTEGER", nullable: false);
                var column13 = table.Column<int>(type: "INTEGER", nullable: false);
                var column14 = table.Column<int>(type: "INTEGER", nullable: false);
                var column15 = table.Column<int>(type: "INTEGER", nullable: false);
                var column16 = table.Column<int>(type: "INTEGER", nullable: false);
                var column17 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var column18 = table.Column<int>(type: "INTEGER", nullable: false);
                // Columns 19 and 20 both allow up to 262144 characters, which is 2 to the 18th
                // power. That is far above the other string limits in this set, which range from
                // 32 to 4096.
                var column19 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true);
                var column20 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true);
                // Columns 21 and 22 share the smallest string limit in this set, 32.
                var column21 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true);
                var column22 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true);
                var column23 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var column24 = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true);
                var column25 = table.Column<long>(type: "INTEGER", nullable: false);
                // One of only two long columns that are nullable; the other is column30. The
                // remaining long and int columns are declared non-nullable.
                var column26 = table.Column<long>(type: "INTEGER", nullable: true);
                var column27 = table.Column<long>(type: "INTEGER", nullable: false);
                var column28 = table.Column<long>(type: "INTEGER", nullable: false);
                var column29 = table.Column<long>(type: "INTEGER", nullable: false);
                var column30 = table.Column<long>(type: "INTEGER", nullable: true);

                // The constructor arguments follow the variable numbering exactly. The argument
                // order must match the thirty type parameters, or a definition lands in the wrong
                // slot.
                return new global::OperationBuilderTuple4<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    column1, column2, column3, column4, column5, column6, column7, column8, column9, column10,
                    column11, column12, column13, column14, column15, column16, column17, column18, column19, column20,
                    column21, column22, column23, column24, column25, column26, column27, column28, column29, column30);
            }
        }
    }
}
