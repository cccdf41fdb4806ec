/*
 * Defines the thirty columns of one table for the InitialSchema migration and returns their
 * builders together as one typed tuple. Each column comes from a Column<T> call on the passed
 * builder, with its PostgreSQL store type and nullability stated explicitly rather than left to
 * type mapping.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

public partial class InitialSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Reads nothing but the builder it is given and returns a new tuple on each call. The
        /// thirty ColumnBuilder type arguments must match the thirty Column calls below one for
        /// one, so adding or removing a column means editing both this signature and the
        /// constructor call.
        /// </summary>
        internal OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_InitialSchema_65(ColumnsBuilder table)
        {
            // The argument order fixes the tuple position of each column: the uuid column is first
            // and the nullable bigint column is last. Moving one argument changes which builder a
            // caller finds at a given position. Non-nullable CLR value types are paired with
            // nullable: false. Strings, byte arrays and the two long columns marked nullable: true
            // accept NULL. For varchar columns, maxLength repeats the length in the type string,
            // for example 262144 = 256 × 1024 characters. The bytea limit of 16777216 is 16 × 1024
            // × 1024 bytes.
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
