/*
 * Adds two private members to the DropAppDataSchema migration: Up_63, whose body emits no
 * operations and so leaves the schema untouched, and a static helper that declares thirty SQLite
 * columns on the given ColumnsBuilder and returns their builders together in one tuple value, in
 * the order they are declared.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

/// <inheritdoc />
public partial class DropAppDataSchema : Migration {
  /// <inheritdoc />
  private void Up_63(MigrationBuilder migrationBuilder)
  { }

  /// <summary>
  /// Each column builder lands in the tuple slot matching its position, so reordering, adding or
  /// removing a column means changing the thirty type arguments to match. Guid maps to TEXT, int
  /// and long to INTEGER, and byte[] to BLOB. Every string and byte[] column is nullable, and so
  /// are the long columns in positions 26 and 30; all the others are not. maxLength caps text at 32
  /// to 262144 characters, and the two BLOB columns at 16777216 bytes, which is 16 × 1024 × 1024.
  /// </summary>
  private static OperationBuilderTuple4<
      AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
      AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
      AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
      AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
      AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
      AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>
    DefineColumns( ColumnsBuilder table )
    => new(
      table.Column<Guid>(type: "TEXT", nullable: false),
      table.Column<long>(type: "INTEGER", nullable: false),
      table.Column<int>(type: "INTEGER", nullable: false),
      table.Column<int>(type: "INTEGER", nullable: false),
      table.Column<int>(type: "INTEGER", nullable: false),
      table.Column<int>(type: "INTEGER", nullable: false),
      table.Column<long>(type: "INTEGER", nullable: false),
      table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
      table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
      table.Column<int>(type: "INTEGER", nullable: false),
      table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
      table.Column<long>(type: "INTEGER", nullable: false),
      table.Column<int>(type: "INTEGER", nullable: false),
      table.Column<int>(type: "INTEGER", nullable: false),
      table.Column<int>(type: "INTEGER", nullable: false),
      table.Column<int>(type: "INTEGER", nullable: false),
      table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
      table.Column<int>(type: "INTEGER", nullable: false),
      table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
      table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
      table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
      table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
      table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
      table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
      table.Column<long>(type: "INTEGER", nullable: false),
      table.Column<long>(type: "INTEGER", nullable: true),
      table.Column<long>(type: "INTEGER", nullable: false),
      table.Column<long>(type: "INTEGER", nullable: false),
      table.Column<long>(type: "INTEGER", nullable: false),
      table.Column<long>(type: "INTEGER", nullable: true));
}
