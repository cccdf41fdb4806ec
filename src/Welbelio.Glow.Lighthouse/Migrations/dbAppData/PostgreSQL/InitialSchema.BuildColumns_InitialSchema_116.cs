/*
 * Describes thirty columns for one table of the initial PostgreSQL schema and hands them back as a
 * single positional group of column builders. The method only calls table.Column for each column
 * and creates nothing else, so the caller decides how the group is used. No column carries a name
 * here, so each column is known only by its place in the argument list. Reordering, adding or
 * removing an entry therefore shifts every later column and must match the thirty type arguments
 * of the return type.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Takes the table's columns builder and returns one builder per column, in declaration
            /// order; it keeps no state, so each call yields a fresh set of builders.
            /// </summary>
            internal OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_InitialSchema_116(ColumnsBuilder table)
            {
                // Value columns (uuid, bigint, integer) are non-nullable except the bigint entries
                // at positions 26 and 30, while every string and byte array column allows null.
                // String columns put their limit in the varchar type as well as in maxLength. The
                // two bytea columns give no length in the type, so their 16777216-byte (2^24, 16
                // MiB) limit is recorded only in maxLength and not in the column type.
                return new OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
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
