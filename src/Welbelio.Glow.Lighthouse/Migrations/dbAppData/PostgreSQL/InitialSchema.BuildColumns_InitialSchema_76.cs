/*
 * Describes the thirty columns of one table in this PostgreSQL migration and hands them back as a
 * single tuple of column builders. The method calls the table's column factory once per column, in
 * a fixed order, so each builder's position in the tuple identifies its column. No state is kept
 * between calls.
 */
#nullable disable
using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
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
      /// The thirty type arguments must match the thirty builders passed to the constructor one for
      /// one, so adding or removing a column means editing the return type, the constructor's type
      /// list and the argument list together.
      /// </summary>
      internal OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_InitialSchema_76(ColumnsBuilder table)
      {
        // Each explicit type string sets the PostgreSQL storage type, and where a maxLength is
        // given it repeats the length inside "character varying(n)" so the model and the database
        // agree. For example, 4096 appears both in the type and as maxLength. The bytea columns
        // are capped at 16777216 bytes, which is 16 MiB. Strings and byte arrays are nullable
        // here, and so are the 26th and 30th builders, which are nullable bigint columns. Every
        // other value column is non-nullable, so a new row must supply a value for it.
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
