/*
 * Defines 24 SQLite column definitions as one group in the nested ColumnDefinitions class of the
 * DropAppDataSchema migration. The method calls Column<T> once per column on the EF Core
 * ColumnsBuilder it receives. It returns the resulting operation builders together in a
 * ColumnBuilderTuple2. No column names are given here, so each definition is identified only by
 * its argument position, and reordering the arguments changes which definition sits where.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Reads no fields of the enclosing class, so each call produces new builders from
            /// whichever table builder is passed in.
            /// </summary>
            internal ColumnBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> BuildColumns36(ColumnsBuilder table)
            {
                // Guid and DateTime values are stored as TEXT, and bool, int and long as INTEGER.
                // SQLite does not enforce maxLength on TEXT. All six strings are nullable. Among
                // value types, only the longs at positions 12, 13 and 20 and the final DateTime
                // accept NULL; all the others are required.
                return new ColumnBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<string>(type: "TEXT", nullable: true),
                    table.Column<bool>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<DateTime>(type: "TEXT", nullable: true));
            }
        }
    }
}
