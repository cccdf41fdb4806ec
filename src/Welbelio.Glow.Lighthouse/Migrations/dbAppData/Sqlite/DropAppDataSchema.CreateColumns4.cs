/*
 * Declares the eighteen columns of one SQLite table for an Entity Framework Core migration and
 * hands them back as a single MachineStateRow. The ColumnsBuilder from the table-creation call
 * goes in, each column builder is made from it in a fixed order, and all of them are passed
 * positionally into the row's constructor.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

partial class DropAppDataSchema
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// No column names are given here, so a builder is matched to its slot only by its position
        /// in the constructor call. Swapping two lines of the same type still compiles but swaps
        /// those columns' definitions.
        /// </summary>
        internal MachineStateRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> CreateColumns4(ColumnsBuilder table)
        {
            // Only the first column, a long, carries the SQLite autoincrement annotation. Guid
            // values are stored as TEXT and bool as INTEGER. The maxLength values are 262144
            // (2^18) characters and 16777216 (2^24) bytes, but they do not appear in the declared
            // TEXT or BLOB type.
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
