/*
 * Builds twenty-four PostgreSQL column definitions for one table of the initial schema migration
 * through EF Core's ColumnsBuilder, and returns them together in a single ColumnBuilderTuple2
 * value. The method only creates the AddColumnOperation builders, and none of the Column calls
 * passes a column name.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Takes the table's ColumnsBuilder and returns one builder per column. The twenty-four
            /// generic arguments line up one-to-one with the Column calls below, so adding or
            /// removing a column means changing this type list, the constructor's type list and the
            /// argument list together.
            /// </summary>
            internal ColumnBuilderTuple2<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildColumns62(ColumnsBuilder table)
            {
                // Argument order sets which tuple slot each definition fills, so reordering the
                // calls moves columns between slots. Each string column states its length twice,
                // in the store type and in maxLength, for example character varying(32) with
                // maxLength 32, and the two must be kept equal. With nullable false the column is
                // NOT NULL, and with nullable true on a bigint it accepts null. The long[] column
                // is stored as a PostgreSQL bigint[] array.
                return new ColumnBuilderTuple2<
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long[]>(type: "bigint[]", nullable: true),
                    table.Column<bool>(type: "boolean", nullable: false),
                    table.Column<bool>(type: "boolean", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<DateTime>(type: "timestamp with time zone", nullable: true));
            }
        }
    }
}
