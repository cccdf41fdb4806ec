/*
 * Supplies the column layout and primary keys that an Entity Framework Core migration uses to
 * create the AppFSMBuckets23 and AppFSMBuckets24 tables on SQLite. BuildColumns23 returns eleven
 * positional column builders wrapped in the ColumnSet alias. The table methods then declare a
 * primary key over that set's Id member. EF Core's CreateTable runs the columns delegate before
 * the constraints delegate, so the set exists by the time a key method reads it. Both key methods
 * take the same ColumnSet type, so both tables expect the same eleven-builder shape.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnSet = OperationBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Only the primary key is declared here; this method adds no foreign keys or indexes.
            /// </summary>
            internal void BuildTable23(CreateTableBuilder<ColumnSet> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets23", x => x.Id);
            }

            /// <summary>
            /// The arguments are positional, so reordering them changes which builder each
            /// ColumnSet member holds, including the one used as the key.
            /// </summary>
            internal ColumnSet BuildColumns23(ColumnsBuilder table)
            {
                // The key is a non-null 64-bit INTEGER with the Sqlite:Autoincrement annotation,
                // so SQLite never reuses a value from a deleted row. The bools map to INTEGER
                // because SQLite has no boolean type. SQLite does not enforce the TEXT maxLength
                // values.
                return new ColumnSet(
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

            /// <summary>
            /// This declares the key for the second table under its own constraint name, over the
            /// same ColumnSet shape.
            /// </summary>
            internal void BuildTable24(CreateTableBuilder<ColumnSet> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets24", x => x.Id);
            }
        }
    }
}
