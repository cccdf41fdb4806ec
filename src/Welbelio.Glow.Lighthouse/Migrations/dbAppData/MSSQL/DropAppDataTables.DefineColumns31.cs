/*
 * Defines, for the SQL Server variant of the DropAppDataTables migration, the column layout of one
 * table as 24 column builders taken from the supplied ColumnsBuilder. Each column gets its store
 * type and nullability, and strings also get a length. The builders are packed, in a fixed order,
 * into a single ColumnBuilderTuple2 value for the rest of the migration to use.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
using ColumnsBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Needs the ColumnsBuilder of the table being defined, since each Column call is made
            /// on it; the 24 type arguments of the return type must match the 24 builders passed
            /// below one for one.
            /// </summary>
            internal ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineColumns31(ColumnsBuilder table)
            {
                // No column names are given here, so only a column's position in this argument
                // list ties it to a column. Reordering, adding or removing an entry shifts every
                // later column and requires the matching change in the tuple type. The sixth entry
                // is declared as nvarchar(max) yet carries maxLength 4096; the explicit type
                // string is what sets the SQL Server column type. The 4096 is only recorded as the
                // length on the operation. Nullable entries such as the long? and DateTime?
                // columns accept NULL, while the bigint, int and bit columns with nullable false
                // do not.
                return new ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(max)", nullable: true),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<DateTime>(type: "datetime2", nullable: true));
            }
        }
    }
}
