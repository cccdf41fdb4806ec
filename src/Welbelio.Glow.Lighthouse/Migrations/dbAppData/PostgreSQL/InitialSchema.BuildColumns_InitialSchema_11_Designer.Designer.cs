using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

public partial class InitialSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        internal OperationBuilderTuple4<
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_InitialSchema_11_Designer(ColumnsBuilder table)
        {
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
