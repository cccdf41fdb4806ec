/*
 * Supplies the column layouts and primary keys that an EF Core SQLite migration uses when building
 * the AppCaches3, AppCaches29 and AppCaches30 tables. Each Define method fills the shared
 * seven-column AppCacheColumns tuple from a ColumnsBuilder. The matching AddPrimaryKey method then
 * receives the CreateTableBuilder typed on that tuple and keys the table on its Id member.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using AppCacheColumns = OperationBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;

    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Only the constraint name changes between tables. The key is chosen through the
            /// tuple's Id member, so the tuple passed in must expose it.
            /// </summary>
            internal void AddPrimaryKeyAppCaches29(CreateTableBuilder<AppCacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches29", x => x.Id);
            }

            /// <summary>
            /// The tuple is positional, so the argument order decides which builder each tuple
            /// member holds. Reordering these calls would move the Id key and the other members
            /// onto different columns.
            /// </summary>
            internal AppCacheColumns DefineAppCaches29Columns(ColumnsBuilder table)
            {
                return new AppCacheColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false));
            }

            internal void AddPrimaryKeyAppCaches3(CreateTableBuilder<AppCacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches3", x => x.Id);
            }

            /// <summary>
            /// The layout matches AppCaches29 exactly, and both fill the same tuple type, so a
            /// change here should be mirrored there.
            /// </summary>
            internal AppCacheColumns DefineAppCaches3Columns(ColumnsBuilder table)
            {
                return new AppCacheColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false));
            }

            /// <summary>
            /// This uses the same tuple type, so AppCaches30 must be built with the same
            /// seven-column shape.
            /// </summary>
            internal void AddPrimaryKeyAppCaches30(CreateTableBuilder<AppCacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches30", x => x.Id);
            }
        }
    }
}
