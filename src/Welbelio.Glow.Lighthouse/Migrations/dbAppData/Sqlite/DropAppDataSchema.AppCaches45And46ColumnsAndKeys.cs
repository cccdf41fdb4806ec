/*
 * Defines, for an Entity Framework Core SQLite migration, the columns and primary keys of cache
 * tables. The Build methods turn a ColumnsBuilder into a CacheColumns tuple of seven column
 * builders. The Configure methods take a CreateTableBuilder typed on that tuple and add a named
 * key over its Id member. Because the key step needs a builder of that tuple type, the columns
 * must be built before the key is configured.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using CacheColumns = global::OperationBuilderTuple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns seven column definitions in a fixed order, matching the seven
            /// AddColumnOperation builder arguments of the CacheColumns alias.
            /// </summary>
            internal CacheColumns BuildCacheColumnsFirst2(ColumnsBuilder table)
            {
                // The first column is a non-null 64-bit INTEGER marked for SQLite autoincrement.
                // It is followed by nullable TEXT columns limited to 1024 and 4096 characters, a
                // nullable INTEGER, two more nullable TEXT columns of 1024, and a non-null 32-bit
                // INTEGER. SQLite itself does not enforce TEXT lengths.
                return new CacheColumns(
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
            /// Requires a table builder already created from a CacheColumns column set, since the
            /// key lambda selects the tuple's Id member.
            /// </summary>
            internal void ConfigurePrimaryKey45(CreateTableBuilder<CacheColumns> table)
            {
                // The constraint name PK_AppCaches45 is emitted into the schema, so changing it
                // changes the generated SQL.
                table.PrimaryKey("PK_AppCaches45", x => x.Id);
            }

            /// <summary>
            /// Builds the same seven definitions as BuildCacheColumnsFirst2, so tables built from
            /// either method share a layout.
            /// </summary>
            internal CacheColumns BuildCacheColumnsSecond3(ColumnsBuilder table)
            {
                return new CacheColumns(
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
            /// Works like ConfigurePrimaryKey45 but names the constraint PK_AppCaches46, so two
            /// tables can carry distinct key names.
            /// </summary>
            internal void ConfigurePrimaryKey46(CreateTableBuilder<CacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches46", x => x.Id);
            }

            /// <summary>
            /// Builds a third copy of the identical seven-column layout. A change to one Build
            /// method is not reflected in the other two.
            /// </summary>
            internal CacheColumns BuildCacheColumnsThird3(ColumnsBuilder table)
            {
                return new CacheColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false));
            }
        }
    }
}
