/*
 * Builds the column definitions for one table in an Entity Framework Core SQLite migration. It
 * returns them as a MachineStateRow of eighteen add-column builders created from the supplied
 * ColumnsBuilder.
 */
using System;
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
            #region Methods

            /// <summary>
            /// Each Column call yields the builder for one AddColumnOperation, and the arguments
            /// fill the MachineStateRow constructor by position. Reordering or inserting a call
            /// therefore shifts every later column onto a different slot, even where the types
            /// still line up.
            /// </summary>
            internal MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns31(ColumnsBuilder table)
            {
                // Only the first column is marked with the SQLite autoincrement annotation. The
                // Guid and bool values are stored as TEXT and INTEGER. The maxLength values, up to
                // 262144 for text and 16777216 for blobs, are recorded on the operations, but
                // SQLite does not enforce declared lengths.
                return new(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }

            #endregion
        }
    }
}
