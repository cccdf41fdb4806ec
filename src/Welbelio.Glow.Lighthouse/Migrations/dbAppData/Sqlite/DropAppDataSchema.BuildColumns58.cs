/*
 * Describes the eighteen columns of one SQLite table for an Entity Framework Core migration and
 * hands them back as a single value. Each column comes from the supplied ColumnsBuilder as an
 * AddColumnOperation builder that records a CLR type, a store type, nullability and sometimes a
 * maximum length. Only the builders are created here; no SQL is emitted until the migration uses
 * them.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using System;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Passes the builders to the MachineStateRow constructor in declaration order, column1
            /// through column18, so reordering either list changes which definition lands in which
            /// slot.
            /// </summary>
            internal global::MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns58(ColumnsBuilder table)
            {
                // The Sqlite:Autoincrement annotation tells the SQLite provider to generate
                // AUTOINCREMENT for this 64-bit integer column.
                var column1 = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                // The Guid is stored as TEXT because SQLite has no native GUID type.
                var column2 = table.Column<Guid>(type: "TEXT", nullable: false);
                var column3 = table.Column<int>(type: "INTEGER", nullable: false);
                var column4 = table.Column<int>(type: "INTEGER", nullable: false);
                // SQLite has no boolean type, so the bool is stored as an INTEGER holding 0 or 1.
                var column5 = table.Column<bool>(type: "INTEGER", nullable: false);
                var column6 = table.Column<int>(type: "INTEGER", nullable: false);
                var column7 = table.Column<int>(type: "INTEGER", nullable: false);
                // SQLite does not enforce TEXT lengths, so maxLength is recorded in the migration
                // rather than checked by the database.
                var column8 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true);
                var column9 = table.Column<int>(type: "INTEGER", nullable: false);
                var column10 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var column11 = table.Column<int>(type: "INTEGER", nullable: false);
                // 262144 is 256 × 1024 characters.
                var column12 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true);
                var column13 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true);
                // 16777216 is 16 × 1024 × 1024 bytes.
                var column14 = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true);
                var column15 = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true);
                var column16 = table.Column<int>(type: "INTEGER", nullable: false);
                var column17 = table.Column<long>(type: "INTEGER", nullable: false);
                var column18 = table.Column<long>(type: "INTEGER", nullable: false);
                return new global::MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    column1, column2, column3, column4, column5, column6, column7, column8, column9,
                    column10, column11, column12, column13, column14, column15, column16, column17, column18);
            }
        }
    }
}
