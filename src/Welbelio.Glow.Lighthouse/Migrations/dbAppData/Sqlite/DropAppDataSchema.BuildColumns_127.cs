/*
 * Declares the SQLite column shapes for one table in an Entity Framework Core migration, through
 * `ColumnsBuilder.Column<T>` calls on the builder the caller passes in. Each call yields an
 * `OperationBuilder<AddColumnOperation>`, aliased as `ColumnBuilder`. All 24 are handed back
 * together in a single `ColumnBuilderTuple2`, and their order there follows the order of the
 * calls.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds 23 builders into locals and creates the 24th inline, then passes them to the
            /// tuple constructor in creation order. A caller that reads them by position depends on
            /// that order, so inserting or removing a column shifts every later position.
            /// </summary>
            internal ColumnBuilderTuple2<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_127(ColumnsBuilder table) {
                // In SQLite, `Guid` values are stored as `TEXT`, so this required column holds the
                // textual form of the identifier.
                var column1 = table.Column<Guid>(type: "TEXT", nullable: false);
                // Both `long` and `int` map to SQLite `INTEGER`, so the storage type alone does
                // not separate columns 2 to 5. Only the CLR type argument does.
                var column2 = table.Column<long>(type: "INTEGER", nullable: false);
                var column3 = table.Column<int>(type: "INTEGER", nullable: false);
                var column4 = table.Column<int>(type: "INTEGER", nullable: false);
                var column5 = table.Column<int>(type: "INTEGER", nullable: false);
                // `maxLength` is kept in the migration metadata, but SQLite does not enforce a
                // length on `TEXT`, so 4096 is not a database-side limit here.
                var column6 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
                var column7 = table.Column<long>(type: "INTEGER", nullable: false);
                var column8 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true);
                var column9 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true);
                var column10 = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true);
                var column11 = table.Column<int>(type: "INTEGER", nullable: false);
                // Columns 12, 13 and 20 are the only nullable `long` columns. Every other `long`
                // column is required.
                var column12 = table.Column<long>(type: "INTEGER", nullable: true);
                var column13 = table.Column<long>(type: "INTEGER", nullable: true);
                // Unlike the other strings, column 14 has no `maxLength`, so no length is recorded
                // for it.
                var column14 = table.Column<string>(type: "TEXT", nullable: true);
                // SQLite has no boolean type, so `bool` is stored as `INTEGER`, with 0 for false
                // and 1 for true.
                var column15 = table.Column<bool>(type: "INTEGER", nullable: false);
                var column16 = table.Column<bool>(type: "INTEGER", nullable: false);
                var column17 = table.Column<long>(type: "INTEGER", nullable: false);
                var column18 = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true);
                var column19 = table.Column<long>(type: "INTEGER", nullable: false);
                var column20 = table.Column<long>(type: "INTEGER", nullable: true);
                var column21 = table.Column<long>(type: "INTEGER", nullable: false);
                var column22 = table.Column<long>(type: "INTEGER", nullable: false);
                var column23 = table.Column<long>(type: "INTEGER", nullable: false);
                // The 24th column is a nullable `DateTime` stored as `TEXT`. It is created inside
                // the argument list rather than as a local, yet it still takes the last position.
                return new ColumnBuilderTuple2<
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                        column1,
                        column2,
                        column3,
                        column4,
                        column5,
                        column6,
                        column7,
                        column8,
                        column9,
                        column10,
                        column11,
                        column12,
                        column13,
                        column14,
                        column15,
                        column16,
                        column17,
                        column18,
                        column19,
                        column20,
                        column21,
                        column22,
                        column23,
                        table.Column<DateTime>(type: "TEXT", nullable: true));
            }
        }
    }
}
