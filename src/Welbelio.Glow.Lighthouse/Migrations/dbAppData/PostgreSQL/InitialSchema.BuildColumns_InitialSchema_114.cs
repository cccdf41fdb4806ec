/*
 * Declares the column shapes for one table in the PostgreSQL initial-schema migration as a set of
 * thirty column builders. The code assigns no column names. Each column is described by its CLR
 * type, an explicit PostgreSQL store type, an optional maximum length and a nullability flag. The
 * builders are returned together in one container, in a fixed order. A caller can then read them
 * by position, so their order is what tells the columns apart.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using System;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Reads nothing but the supplied ColumnsBuilder. Each table.Column call creates an
            /// AddColumnOperation and returns the builder that wraps it. That builder can then be
            /// refined by chaining further calls, such as adding a name, a default or a comment.
            /// </summary>
            internal OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_InitialSchema_114(ColumnsBuilder table)
            {
                // Position is the only thing that separates one column from another, so inserting,
                // removing or reordering an argument moves every later column into a different
                // slot. For the varchar and bytea columns, the maxLength argument repeats the
                // length written in the store type. The eighth argument, for example, uses 4096 in
                // both places, so both numbers must change together. Every string and byte-array
                // column is nullable. Of the Guid, int and long columns, only the 26th and 30th
                // (both bigint) allow nulls.
                return new OperationBuilderTuple4<
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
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
