/*
 * Builds the column definitions for one table of the initial PostgreSQL schema and returns them
 * together as one tuple of 30 column builders. Each column is declared through the supplied
 * ColumnsBuilder with a PostgreSQL store type, a nullability flag and, for text and binary
 * columns, a maximum length. The result is a typed group of add-column builders that the rest of
 * the migration can pick up by position.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using System;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

public partial class InitialSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Creates no table by itself: it only asks the given ColumnsBuilder for one builder per
        /// column, and each type argument of the returned tuple lines up with one argument below,
        /// giving 30 slots in all.
        /// </summary>
        internal OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_InitialSchema_87(ColumnsBuilder table)
        {
            // The position of each Column call is its slot in the tuple, so adding, removing or
            // moving a call shifts every later slot. Value-type columns are NOT NULL except the
            // 26th and 30th bigint, which allow null. Every string and byte-array column allows
            // null. Each varchar limit matches its maxLength, for example 262144 for the 19th and
            // 20th columns. The two bytea columns carry no length in their store type, so their
            // 16777216-byte limit (16 × 1024 × 1024) is given only through maxLength.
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
