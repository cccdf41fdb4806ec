/*
 * Builds the definitions of thirty SQL Server columns for one table in the DropAppDataTables
 * migration and returns them together as a single OperationBuilderTuple4 value. Each column is
 * created through the ColumnsBuilder passed in, and the caller reads the returned builders by
 * position. ColumnDefinitions is a private partial class nested inside the migration, so only the
 * migration can call this method.
 */
using System;
using System.CodeDom.Compiler;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Takes the ColumnsBuilder of the table being defined and calls its Column method once
            /// for each column, in a fixed order. The thirty type arguments pair one to one with
            /// the thirty calls, so adding, removing or moving a column means changing the type
            /// list and the argument list at the same position. ColumnBuilder is an alias for
            /// OperationBuilder&lt;AddColumnOperation&gt;.
            /// </summary>
            internal OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_DropAppDataTables_66(ColumnsBuilder table)
            {
                // C# evaluates arguments from left to right, so the columns are defined in the
                // order listed, from a non-nullable uniqueidentifier first to a nullable bigint
                // last. All value-type columns are non-nullable except the bigint columns in the
                // 26th and 30th positions. Several nvarchar(max) and varbinary(max) columns also
                // carry a maxLength, passed alongside the max store type as given: 4096 for the
                // eighth column, 262144 (256 × 1024) for the 19th and 20th, and 16777216 (16 ×
                // 1024 × 1024) for both varbinary columns.
                return new OperationBuilderTuple4<
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true));
            }
        }
    }
}
