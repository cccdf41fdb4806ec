/*
 * Defines the SQLite columns and primary keys for two bucket tables that share one eleven-column
 * layout. DefineColumns2 builds the column set, and each table method then names its own primary
 * key on the tuple's Id member.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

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
            /// Sets the key for a table whose columns come from DefineColumns2, under the name
            /// PK_AppFSMBuckets26.
            /// </summary>
            internal void CreateBucketTable(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets26", x => x.Id);
            }

            /// <summary>
            /// The argument order sets each column's slot in the tuple. The first column is a
            /// non-null autoincrement integer, and the string limits are 1024 or 4096 characters,
            /// or none. The two bools are stored as INTEGER because SQLite has no boolean type.
            /// </summary>
            internal BucketColumns DefineColumns2(ColumnsBuilder table)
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
            /// Same as CreateBucketTable, but the key is named PK_AppFSMBuckets27, so each table
            /// gets its own constraint name.
            /// </summary>
            internal void BuildAuxiliaryTable(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets27", x => x.Id);
            }
        }
    }
}
