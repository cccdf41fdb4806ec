/*
 * Defines the SQLite column layout and primary keys for the AppFSMBuckets37 and AppFSMBuckets38
 * tables within an Entity Framework Core migration. DefineBuckets37Columns adds eleven columns to
 * a ColumnsBuilder and returns their builders bundled in a BucketColumns tuple, which becomes the
 * column type of a CreateTableBuilder. Each key method then reads that tuple's Id member to
 * declare the table's primary key, so the columns must be defined before a key method can run.
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using BucketColumns = global::OperationBuilderTuple2<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Names the key constraint for the AppFSMBuckets37 table; the lambda selects the id
            /// column builder from the tuple, so the key covers that single column.
            /// </summary>
            internal void ConfigureBuckets37Key(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets37", x => x.Id);
            }

            internal BucketColumns DefineBuckets37Columns(ColumnsBuilder table)
            {
                // The required long id column carries the provider's Autoincrement annotation, so
                // SQLite emits AUTOINCREMENT and rowids are not reused after deletion.
                var id = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                // SQLite does not enforce declared TEXT lengths; maxLength is kept in the
                // migration metadata only.
                var textColumn1 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var textColumn2 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var textColumn3 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var longTextColumn = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
                var numberColumn = table.Column<long>(type: "INTEGER", nullable: true);
                // These two TEXT columns have no maxLength, unlike the 1024 and 4096 ones above.
                var textColumn4 = table.Column<string>(type: "TEXT", nullable: true);
                var textColumn5 = table.Column<string>(type: "TEXT", nullable: true);
                var intColumn = table.Column<int>(type: "INTEGER", nullable: false);
                // SQLite has no boolean type, so flags are stored as INTEGER 0 or 1 and are
                // required.
                var flagColumn1 = table.Column<bool>(type: "INTEGER", nullable: false);
                var flagColumn2 = table.Column<bool>(type: "INTEGER", nullable: false);

                // Argument order fixes which builder lands in each tuple member; moving the id
                // away from the first position would make x.Id in the key methods select a
                // different column.
                return new BucketColumns(id, textColumn1, textColumn2, textColumn3, longTextColumn, numberColumn,
                    textColumn4, textColumn5, intColumn, flagColumn1, flagColumn2);
            }

            /// <summary>
            /// Uses the same BucketColumns shape as AppFSMBuckets37, so the key again covers the id
            /// column.
            /// </summary>
            internal void ConfigureBuckets38Key(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets38", x => x.Id);
            }
        }
    }
}
