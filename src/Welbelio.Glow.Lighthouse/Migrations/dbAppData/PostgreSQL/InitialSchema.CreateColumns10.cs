/*
 * Defines eighteen columns for a PostgreSQL table in the InitialSchema migration, as one part of
 * the nested ColumnDefinitions class. CreateColumns10 calls table.Column once per column in a
 * fixed order and passes every resulting builder to a MachineStateRow constructor, so callers get
 * the columns by position rather than by name. The int, long, Guid and bool columns are
 * non-nullable, while the varchar and bytea columns accept nulls. The leading bigint is an
 * identity column whose values PostgreSQL generates by default.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using System;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Takes the ColumnsBuilder of the table being created and returns one builder per
            /// column. The columns get no names here, and each table.Column call adds its column to
            /// that builder's table as well as returning the column's builder.
            /// </summary>
            internal global::MachineStateRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> CreateColumns10(ColumnsBuilder table)
            {
                // Every type argument is AddColumnBuilder, so swapping two arguments still
                // compiles, and only the argument order decides which position holds each column.
                // The maxLength values are powers of two: 262144 is 256 × 1024 characters, and
                // 16777216 is 16 × 1024 × 1024 bytes.
                return new global::MachineStateRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<bool>(type: "boolean", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }
        }
    }
}
