#pragma warning disable CS8618 // Non-nullable field must contain a value when exiting constructor. Consider declaring as nullable.
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <summary>
        /// Produces the column definitions for the machine-state table, one builder per column.
        /// Every type argument is the same builder type, so the compiler cannot catch two columns
        /// passed in swapped order.
        /// </summary>
        private static MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildMachineStateColumns(ColumnsBuilder table)
        {
            // Arguments are positional: each builder goes to the constructor parameter at the same
            // index, so inserting or reordering a column shifts every later mapping. The first
            // column is a bigint identity, so MySQL assigns its values. The GUID uses char(36),
            // its hyphenated text form of 32 hex digits plus 4 hyphens. utf8mb4 takes up to 4
            // bytes per character, so varchar(32) can need 128 bytes. The blob limit of 16777216
            // is 2^24 bytes, or 16 MiB.
            return new MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                table.Column<System.Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                table.Column<int>(type: "int", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<bool>(type: "tinyint(1)", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<int>(type: "int", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<int>(type: "int", nullable: false),
                table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                table.Column<int>(type: "int", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<long>(type: "bigint", nullable: false));
        }
    }
}
