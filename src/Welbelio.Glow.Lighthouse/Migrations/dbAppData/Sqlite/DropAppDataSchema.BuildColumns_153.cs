#pragma warning disable CS8632

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

public partial class DropAppDataSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Each argument fills the type-parameter slot at its position, so reordering, adding or
        /// removing a column changes the returned row's shape, and the type list must change with
        /// it.
        /// </summary>
        internal MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> BuildColumns_153(ColumnsBuilder table)
        {
            // Only the first column carries the SQLite Autoincrement annotation. long, int and
            // bool all map to INTEGER, and Guid to TEXT. Only the string and byte[] columns are
            // nullable, with limits of 32, 1024 and 262144 (256 × 1024) for text and 16777216 (16
            // × 1024 × 1024) for BLOBs.
            return new MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                table.Column<long>(type: "INTEGER", nullable: false).Annotation("Sqlite:Autoincrement", true),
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
