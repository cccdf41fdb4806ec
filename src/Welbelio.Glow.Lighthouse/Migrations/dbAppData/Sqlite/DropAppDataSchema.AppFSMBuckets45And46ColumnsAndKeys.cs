/*
 * Defines the columns and primary keys that a SQLite Entity Framework Core migration applies to
 * two bucket tables. One method builds eleven column builders into a single tuple; the other two
 * put a key on that tuple's Id member, naming the key for table 45 or 46.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using BucketColumns = OperationBuilderTuple2<
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>>;

    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The key name ties this to table 45; the key column is whichever builder the tuple
            /// exposes as Id.
            /// </summary>
            internal void AddBucketsPrimaryKey45(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets45", x => x.Id);
            }

            /// <summary>
            /// Argument order fixes each tuple position: a non-null autoincrementing INTEGER first,
            /// then texts capped at 1024 or 4096, a nullable integer, two unbounded texts, an int
            /// and two bools stored as INTEGER.
            /// </summary>
            internal BucketColumns BuildBucketColumns5(ColumnsBuilder table)
            {
                return new BucketColumns(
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
            /// Same key as the 45 variant but under the table 46 name, so one column set can serve
            /// both tables.
            /// </summary>
            internal void AddBucketsPrimaryKeyAlternate(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets46", x => x.Id);
            }
        }
    }
}
