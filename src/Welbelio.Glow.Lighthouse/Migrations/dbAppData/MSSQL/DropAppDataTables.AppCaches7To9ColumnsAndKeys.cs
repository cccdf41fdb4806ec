/*
 * Supplies column and primary-key definitions for the SQL Server cache tables numbered 7 to 9,
 * within a partial migration class. Each BuildColumns method returns seven column builders wrapped
 * in the AppCacheColumns tuple. Each AddPrimaryKey method takes a table builder typed over that
 * same tuple, so its key selector can reach the tuple's Id member. Tables 7 and 8 get identical
 * column layouts and differ only in their key constraint names.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AppCacheColumns = global::OperationBuilderTuple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <summary>
        /// Gives the key constraint a per-table name. SQL Server requires constraint names to be
        /// unique within a schema, so each table needs its own numeric suffix.
        /// </summary>
        private static void AddPrimaryKey7(CreateTableBuilder<AppCacheColumns> table)
        {
            table.PrimaryKey("PK_AppCaches7", x => x.Id);
        }

        private static AppCacheColumns BuildColumns7(ColumnsBuilder table)
        {
            // The seven builders are positional constructor arguments, so their order here decides
            // which tuple slot each column occupies. The first is a non-null bigint with identity
            // seed 1 and increment 1, so SQL Server assigns its values: the first row gets 1, the
            // next 2. All string columns and the second bigint allow null, while the final int
            // column does not.
            return new AppCacheColumns(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                table.Column<long>(type: "bigint", nullable: true),
                table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                table.Column<int>(type: "int", nullable: false));
        }

        private static void AddPrimaryKey8(CreateTableBuilder<AppCacheColumns> table)
        {
            table.PrimaryKey("PK_AppCaches8", x => x.Id);
        }

        /// <summary>
        /// Repeats the layout of BuildColumns7 exactly, so a column change meant for both tables
        /// must be made in both methods.
        /// </summary>
        private static AppCacheColumns BuildColumns8(ColumnsBuilder table)
        {
            return new AppCacheColumns(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                table.Column<long>(type: "bigint", nullable: true),
                table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                table.Column<int>(type: "int", nullable: false));
        }

        /// <summary>
        /// Uses the same key selector as tables 7 and 8, so table 9 must be built over the same
        /// AppCacheColumns tuple for its Id member to exist.
        /// </summary>
        private static void AddPrimaryKey9(CreateTableBuilder<AppCacheColumns> table)
        {
            table.PrimaryKey("PK_AppCaches9", x => x.Id);
        }
    }
}
