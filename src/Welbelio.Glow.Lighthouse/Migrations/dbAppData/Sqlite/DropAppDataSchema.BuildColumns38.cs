/*
 * Declares the eighteen columns of one SQLite table through EF Core's migration column builder and
 * returns their operation builders bundled, in declaration order, into a single MachineStateRow
 * value. Every column carries an explicit SQLite storage class (INTEGER, TEXT or BLOB) instead of
 * letting the provider infer one. Numeric and flag columns are non-nullable, while string and
 * byte-array columns are nullable and carry a maxLength. The method only describes columns. It
 * issues no SQL itself, and the returned builders take effect only through whatever table
 * operation consumes them.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Calls table.Column once per column, each call yielding an
            /// OperationBuilder&lt;AddColumnOperation&gt; that can still be annotated. It then
            /// passes all eighteen builders positionally to MachineStateRow. The nested class name
            /// is qualified with global:: so it resolves from the root namespace rather than from
            /// the migration's own namespace.
            /// </summary>
            internal global::MachineStateRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildColumns38(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // The Sqlite:Autoincrement annotation is read by the EF Core SQLite provider to
                // emit AUTOINCREMENT. SQLite accepts that keyword only on an INTEGER PRIMARY KEY
                // column, so this column must end up as the table's key. A long is used because
                // SQLite INTEGER holds up to 8 bytes, so the row id fits without truncation.
                var idColumn = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                // SQLite has no native GUID type, so the Guid is stored as TEXT. Comparisons and
                // ordering on this column are therefore string comparisons.
                var column2 = table.Column<global::System.Guid>(type: "TEXT", nullable: false);
                var column3 = table.Column<int>(type: "INTEGER", nullable: false);
                var column4 = table.Column<int>(type: "INTEGER", nullable: false);
                // SQLite has no boolean storage class, so the flag is kept as an INTEGER holding 0
                // or 1. This is why it shares the INTEGER type with the int and long columns
                // around it.
                var column5 = table.Column<bool>(type: "INTEGER", nullable: false);
                var column6 = table.Column<int>(type: "INTEGER", nullable: false);
                var column7 = table.Column<int>(type: "INTEGER", nullable: false);
                // SQLite does not enforce declared lengths on TEXT. The maxLength here, like those
                // on the later string and BLOB columns, is recorded in the migration metadata
                // only, and longer values are not rejected by the database.
                var column8 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true);
                var column9 = table.Column<int>(type: "INTEGER", nullable: false);
                var column10 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var column11 = table.Column<int>(type: "INTEGER", nullable: false);
                // The two large TEXT columns that follow share the same maxLength and both allow
                // null. A row may leave either one empty independently of the other.
                var column12 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true);
                var column13 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true);
                // BLOB columns hold raw bytes unchanged. As with TEXT, SQLite does not reject
                // inputs beyond the declared maxLength, so any size limit has to be kept by the
                // code that writes them.
                var column14 = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true);
                var column15 = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true);
                var column16 = table.Column<int>(type: "INTEGER", nullable: false);
                // The last three numeric columns are all non-nullable. Two of them use long rather
                // than int, yet all three still share SQLite's single INTEGER storage class.
                var column17 = table.Column<long>(type: "INTEGER", nullable: false);
                var column18 = table.Column<long>(type: "INTEGER", nullable: false);
                // Arguments are matched by position only. Because all eighteen type arguments are
                // the same builder type, swapping or reordering two columns still compiles, and
                // only the resulting schema would show the mismatch. Any added or removed column
                // must be changed in the MachineStateRow type arguments, this constructor call and
                // the return type together.
                return new global::MachineStateRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(
                    idColumn, 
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
                    column18);
            }
        }
    }
}
