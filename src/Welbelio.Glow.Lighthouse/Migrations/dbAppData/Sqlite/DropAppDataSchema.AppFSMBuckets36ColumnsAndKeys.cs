/*
 * Builds the column and primary-key definitions for the SQLite table whose key is named
 * PK_AppFSMBuckets36, within the DropAppDataSchema migration. DefineColumns3 and
 * DefineColumnsAlternate each return eleven column builders packed into an OperationBuilderTuple2,
 * and ConfigurePrimaryKey2 takes a CreateTableBuilder typed over that same tuple to set the key.
 * The tuple's eleven type arguments are repeated in all three signatures, so adding a column means
 * changing both definition methods and every signature together.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal OperationBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineColumns3(ColumnsBuilder table)
            {
                // The bool and int columns are stored as SQLite INTEGER, and maxLength on TEXT is
                // kept only as column metadata because SQLite does not enforce it. The first
                // column carries the Sqlite:Autoincrement annotation, which SQLite accepts only on
                // an INTEGER PRIMARY KEY, so it relies on that column being the key.
                return new OperationBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<string>(type: "TEXT", nullable: true),
                    table.Column<string>(type: "TEXT", nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false));
            }

            internal void ConfigurePrimaryKey2(CreateTableBuilder<OperationBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                // x.Id selects the key column from the tuple, giving a single-column key under
                // this constraint name.
                table.PrimaryKey("PK_AppFSMBuckets36", x => x.Id);
            }

            internal OperationBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineColumnsAlternate(ColumnsBuilder table)
            {
                // Builds the same eleven columns as DefineColumns3, with the same types, lengths,
                // nullability and order; a change to one needs the same change here, or the two
                // table shapes diverge.
                return new OperationBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<string>(type: "TEXT", nullable: true),
                    table.Column<string>(type: "TEXT", nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false));
            }
        }
    }
}
