/*
 * Part of an EF Core migration for SQLite. One step adds no operations to the migration builder. A
 * nested helper declares eighteen columns for a machine-state table on a supplied ColumnsBuilder.
 * Each column call returns an add-column operation builder, and the helper passes all of them in
 * declaration order to a MachineStateRow constructor, so the caller gets them back as one typed
 * value.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_182(MigrationBuilder migrationBuilder)
        {
        }

        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// All eighteen type arguments are the same add-column builder alias, so only position
            /// tells the columns apart. Reordering the calls below would silently change which
            /// column lands in each slot of the row, with no compile error.
            /// </summary>
            internal MachineStateRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildMachineStateColumns(ColumnsBuilder table)
            {
                // The first column is a non-null 64-bit INTEGER with the SQLite autoincrement
                // annotation. Bool, int and long map to INTEGER, Guid and string to TEXT, and byte
                // arrays to BLOB. Only the string and byte-array columns are nullable. Their
                // maxLength values of 32, 1024, 262144 twice, and 16777216 twice are stored in the
                // model, but SQLite does not enforce lengths on TEXT or BLOB.
                return new MachineStateRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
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
        }
    }
}
