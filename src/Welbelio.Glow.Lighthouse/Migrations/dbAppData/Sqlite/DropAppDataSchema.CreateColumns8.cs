/*
 * Defines 24 column definitions for one table of an Entity Framework Core migration on SQLite and
 * returns them as a single positional tuple. Each definition comes from ColumnsBuilder.Column,
 * which yields an operation builder for an AddColumnOperation. The caller supplies the builder and
 * decides how to use the result. Position in the tuple is the only link between a value and its
 * column.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumn = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;


namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// All 24 type arguments are the same builder type, so only their order tells the slots
            /// apart. When adding or removing a column, keep this type list, the local variables
            /// and the constructor arguments aligned.
            /// </summary>
            internal ColumnBuilderTuple2<AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn,
                                         AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn,
                                         AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn> CreateColumns8(ColumnsBuilder table)
            {
                // SQLite has no native GUID type, so the Guid is declared with TEXT storage.
                var column1 = table.Column<Guid>(type: "TEXT", nullable: false);
                var column2 = table.Column<long>(type: "INTEGER", nullable: false);
                var column3 = table.Column<int>(type: "INTEGER", nullable: false);
                var column4 = table.Column<int>(type: "INTEGER", nullable: false);
                var column5 = table.Column<int>(type: "INTEGER", nullable: false);
                // The maxLength value is passed to the operation, but the store type stays plain
                // TEXT.
                var column6 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
                var column7 = table.Column<long>(type: "INTEGER", nullable: false);
                var column8 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true);
                var column9 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true);
                var column10 = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true);
                var column11 = table.Column<int>(type: "INTEGER", nullable: false);
                var column12 = table.Column<long>(type: "INTEGER", nullable: true);
                var column13 = table.Column<long>(type: "INTEGER", nullable: true);
                var column14 = table.Column<string>(type: "TEXT", nullable: true);
                // Booleans are declared as INTEGER, and EF Core's SQLite provider stores them as 0
                // and 1.
                var column15 = table.Column<bool>(type: "INTEGER", nullable: false);
                var column16 = table.Column<bool>(type: "INTEGER", nullable: false);
                var column17 = table.Column<long>(type: "INTEGER", nullable: false);
                var column18 = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true);
                var column19 = table.Column<long>(type: "INTEGER", nullable: false);
                var column20 = table.Column<long>(type: "INTEGER", nullable: true);
                var column21 = table.Column<long>(type: "INTEGER", nullable: false);
                var column22 = table.Column<long>(type: "INTEGER", nullable: false);
                var column23 = table.Column<long>(type: "INTEGER", nullable: false);
                // The DateTime is declared as TEXT and nullable, so rows may leave it empty.
                var column24 = table.Column<DateTime>(type: "TEXT", nullable: true);

                // Arguments are passed in creation order, so column1 lands in the first slot and
                // column24 in the last.
                return new ColumnBuilderTuple2<AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn,
                                               AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn,
                                               AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn>(
                    column1, column2, column3, column4, column5, column6, column7, column8,
                    column9, column10, column11, column12, column13, column14, column15, column16,
                    column17, column18, column19, column20, column21, column22, column23, column24);
            }
        }
    }
}
