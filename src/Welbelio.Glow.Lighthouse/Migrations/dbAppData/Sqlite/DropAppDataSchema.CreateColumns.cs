/*
 * Supplies the column list for a SQLite table in an Entity Framework Core migration. It takes a
 * ColumnsBuilder and returns eighteen AddColumnOperation builders packed into one MachineStateRow,
 * each in a fixed position. The methods are split across partial classes: this part defines only
 * the columns, and any other use of the row is not in this part.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Each argument fills the generic slot at the same position, so reordering or removing
            /// a column also means changing the eighteen type arguments. SQLite stores long, int
            /// and bool all as INTEGER and Guid as TEXT. The Sqlite:Autoincrement annotation asks
            /// the provider to give the first long column AUTOINCREMENT values. Every value-type
            /// column is non-nullable, while the string and byte[] columns allow null. The
            /// maxLength values (32, 1024, 262144, 16777216) are kept as model metadata; SQLite
            /// does not enforce declared lengths on TEXT or BLOB columns.
            /// </summary>
            internal MachineStateRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> CreateColumns(ColumnsBuilder table) => new MachineStateRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(table.Column<long>(type: "INTEGER", nullable: false)
                .Annotation("Sqlite:Autoincrement", true), table.Column<Guid>(type: "TEXT", nullable: false), table.Column<int>(type: "INTEGER", nullable: false), table.Column<int>(type: "INTEGER", nullable: false), table.Column<bool>(type: "INTEGER", nullable: false), table.Column<int>(type: "INTEGER", nullable: false), table.Column<int>(type: "INTEGER", nullable: false), table.Column<string>(type: "TEXT", maxLength: 32, nullable: true), table.Column<int>(type: "INTEGER", nullable: false), table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true), table.Column<int>(type: "INTEGER", nullable: false), table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true), table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true), table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true), table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true), table.Column<int>(type: "INTEGER", nullable: false), table.Column<long>(type: "INTEGER", nullable: false), table.Column<long>(type: "INTEGER", nullable: false));
        }
    }
}
