/*
 * Builds the SQL Server column definitions for one table in the DropAppDataTables migration. Each
 * definition is created through the supplied ColumnsBuilder and returned in a single tuple whose
 * order is fixed. No column names are set in this method, so each builder is identified only by
 * its position.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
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
            /// The tuple holds thirty AddColumnOperation builders, one for each Column call below
            /// and in the same order. Adding, removing or reordering a column means changing the
            /// type arguments here and the constructor arguments together, or the positions stop
            /// matching.
            /// </summary>
            internal OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_DropAppDataTables_116(ColumnsBuilder table)
            {
                // Store types are given as literal SQL Server type names, so the type string, not
                // maxLength, sets the emitted column type. For example, position 8 is
                // nvarchar(max) with maxLength 4096, while position 17 is nvarchar(1024) with a
                // matching maxLength. 16777216 is 16 × 1024 × 1024 and 262144 is 256 × 1024. Every
                // string and byte-array column is nullable. Value columns are non-null except the
                // bigint columns at positions 26 and 30.
                return new(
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
