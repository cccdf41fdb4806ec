/*
 * Builds the SQL Server column definitions and the primary key for one migration table. Each
 * define method returns the eleven column builders wrapped in a single tuple. A create-table call
 * uses that tuple as its column type, and AddPrimaryKeyOnId then selects the key from it. The two
 * define methods produce the same column list.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using AppFsmColumns = global::OperationBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;

    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns a new tuple on each call. It holds, in order: an identity bigint, three
            /// nullable nvarchar(1024) strings, a nullable nvarchar(max), a nullable bigint,
            /// another nvarchar(max), a nullable nvarchar(450), a required int and two required
            /// bits.
            /// </summary>
            internal AppFsmColumns DefineAppFsmColumns(ColumnsBuilder table)
            {
                // The "1, 1" identity annotation means seed 1 and increment 1, so SQL Server
                // numbers the rows 1, 2, 3 and so on. The nvarchar(450) column is 900 bytes, which
                // is within the SQL Server index key limit.
                return new AppFsmColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(max)", nullable: true),
                    table.Column<string>(type: "nvarchar(450)", nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false));
            }

            /// <summary>
            /// The builder must be typed to the same tuple that a define method returned, so the
            /// lambda can reach the Id member.
            /// </summary>
            internal void AddPrimaryKeyOnId(CreateTableBuilder<AppFsmColumns> table)
            {
                // The key name is fixed, so the migration's drop operations must use this exact
                // string.
                table.PrimaryKey("PK_AppFSMBuckets17", x => x.Id);
            }

            /// <summary>
            /// Makes the same column shapes, nullability and identity setting as
            /// DefineAppFsmColumns.
            /// </summary>
            internal AppFsmColumns DefineAppFsmBucketColumns(ColumnsBuilder table)
            {
                return new AppFsmColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(max)", nullable: true),
                    table.Column<string>(type: "nvarchar(450)", nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false));
            }
        }
    }
}
