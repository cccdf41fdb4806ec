/*
 * Describes the eighteen columns of a SQLite table for this migration as EF Core column builders,
 * each setting a store type, nullability and, where given, a maximum length. It returns them
 * bundled in one MachineStateRow value so the caller can reach each column's builder through its
 * position.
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
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <summary>
        /// Every generic slot is an OperationBuilder for an AddColumnOperation, so the eighteen
        /// type arguments must stay equal in count and order to the constructor arguments below.
        /// </summary>
        private static MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns(ColumnsBuilder table)
        {
            // Argument order fixes which slot of MachineStateRow each column lands in, so moving
            // one line pairs a column with the wrong slot. Only the first column, a long, carries
            // the Sqlite:Autoincrement annotation. Guid is stored as TEXT, bool as INTEGER and
            // byte[] as BLOB. The length limits work out to 262144 = 256 × 1024 and 16777216 = 16
            // × 1024 × 1024.
            return new MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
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
