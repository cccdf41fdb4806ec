/*
 * Supplies the column set and primary key for SQLite cache tables, for use with EF Core's
 * CreateTable builders. BuildCacheColumns38 and BuildCacheColumns39 both delegate to one shared
 * builder, so the two tables get identical columns. The builder's result becomes the type argument
 * of CreateTableBuilder. The matching ConfigurePrimaryKey method then keys the table on that
 * result's Id member, under a constraint name unique to each table.
 */
#nullable disable

using CacheColumns = global::OperationBuilderTuple<
    global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Runs in the constraints step of CreateTable, after the columns exist; the lambda
            /// selects the Id member of the tuple that BuildCacheColumns returned.
            /// </summary>
            internal void ConfigurePrimaryKey38(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<CacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches38", x => x.Id);
            }

            /// <summary>
            /// Returns a fresh set of column builders from the given ColumnsBuilder on each call,
            /// so tables never share builder instances.
            /// </summary>
            internal CacheColumns BuildCacheColumns38(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                return BuildCacheColumns(table);
            }

            internal void ConfigurePrimaryKey39(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<CacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches39", x => x.Id);
            }

            internal CacheColumns BuildCacheColumns39(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                return BuildCacheColumns(table);
            }

            /// <summary>
            /// Same key shape as tables 38 and 39, so it expects a CacheColumns-typed table whose
            /// Id member is the autoincrement column.
            /// </summary>
            internal void ConfigurePrimaryKey4(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<CacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches4", x => x.Id);
            }

            /// <summary>
            /// Static and private, this is the single place the cache column layout is defined;
            /// changing it changes every table that uses it.
            /// </summary>
            private static CacheColumns BuildCacheColumns(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // The Autoincrement annotation only takes effect because Id becomes the primary
                // key, giving INTEGER PRIMARY KEY AUTOINCREMENT.
                var id = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                // SQLite does not enforce maxLength on TEXT; the 1024 and 4096 limits are kept as
                // model metadata.
                var text1 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var text2 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
                var number = table.Column<long>(type: "INTEGER", nullable: true);
                var text3 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var text4 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var flags = table.Column<int>(type: "INTEGER", nullable: false);

                // Argument order must match the tuple's seven positions, with Id first.
                return new CacheColumns(id, text1, text2, number, text3, text4, flags);
            }
        }
    }
}
