/*
 * Declares the 24 columns of one SQLite table through Entity Framework Core's ColumnsBuilder and
 * returns them together in a single ColumnBuilderTuple2 value. Each call to table.Column adds a
 * column definition to the builder passed in, so the method only describes the columns and creates
 * no table by itself.
 */
#nullable disable
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Every type argument is the same ColumnOperation, so the argument order alone decides
            /// which slot each column fills in the result. If two columns of the same kind are
            /// swapped, the code still compiles, but the table layout changes without any warning.
            /// </summary>
            internal ColumnBuilderTuple2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> DefineColumns32(ColumnsBuilder table)
            {
                // SQLite has no Guid or date storage class. Guids here are stored as TEXT, and the
                // DateTime column at the end is stored as TEXT too.
                var column1 = table.Column<Guid>(type: "TEXT", nullable: false);
                var column2 = table.Column<long>(type: "INTEGER", nullable: false);
                var column3 = table.Column<int>(type: "INTEGER", nullable: false);
                var column4 = table.Column<int>(type: "INTEGER", nullable: false);
                var column5 = table.Column<int>(type: "INTEGER", nullable: false);
                // maxLength is column metadata only. SQLite does not enforce a length on a TEXT
                // column, so a value longer than 4096 characters is still stored.
                var column6 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
                var column7 = table.Column<long>(type: "INTEGER", nullable: false);
                var column8 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true);
                var column9 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true);
                var column10 = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true);
                var column11 = table.Column<int>(type: "INTEGER", nullable: false);
                var column12 = table.Column<long>(type: "INTEGER", nullable: true);
                var column13 = table.Column<long>(type: "INTEGER", nullable: true);
                var column14 = table.Column<string>(type: "TEXT", nullable: true);
                // Booleans are stored as INTEGER, because SQLite has no separate boolean type.
                var column15 = table.Column<bool>(type: "INTEGER", nullable: false);
                var column16 = table.Column<bool>(type: "INTEGER", nullable: false);
                var column17 = table.Column<long>(type: "INTEGER", nullable: false);
                var column18 = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true);
                var column19 = table.Column<long>(type: "INTEGER", nullable: false);
                var column20 = table.Column<long>(type: "INTEGER", nullable: true);
                var column21 = table.Column<long>(type: "INTEGER", nullable: false);
                var column22 = table.Column<long>(type: "INTEGER", nullable: false);
                var column23 = table.Column<long>(type: "INTEGER", nullable: false);

                // The 24th column, a nullable DateTime, is built inline rather than held in a
                // local variable, so it becomes the last argument after column23.
                return new ColumnBuilderTuple2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    column1, column2, column3, column4, column5, column6, column7, column8,
                    column9, column10, column11, column12, column13, column14, column15, column16,
                    column17, column18, column19, column20, column21, column22, column23,
                    table.Column<DateTime>(type: "TEXT", nullable: true));
            }
        }
    }
}
