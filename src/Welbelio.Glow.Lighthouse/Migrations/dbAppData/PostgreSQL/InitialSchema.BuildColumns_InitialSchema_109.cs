#pragma warning disable CS1591, CS8981, CS8073

using System;

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Makes no column names here, so the only thing that ties a builder to a column is its
            /// position in the returned tuple. Every slot has the same ColumnBuilder type, so
            /// swapping two arguments still compiles and moves a definition to another column
            /// without any error.
            /// </summary>
            internal global::OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_InitialSchema_109(ColumnsBuilder table)
            {
                // The Guid, int and long columns are non-nullable, except the long columns in
                // slots 26 and 30, which allow null. Every string and byte[] column allows null.
                // Each varchar length matches its maxLength, for example 262144 = 256 × 1024
                // characters. The two bytea columns cap at 16777216 = 16 × 1024 × 1024 bytes. To
                // change a column, keep its store type, its maxLength and its slot in step with
                // each other.
                return new global::OperationBuilderTuple4<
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
