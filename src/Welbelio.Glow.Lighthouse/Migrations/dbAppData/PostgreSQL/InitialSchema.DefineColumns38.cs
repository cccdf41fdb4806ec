/*
 * Builds the column definitions for one PostgreSQL table of the InitialSchema migration as a
 * reusable static lambda on the partial class. Given an EF Core ColumnsBuilder, the lambda calls
 * Column once per element and returns the 24 resulting AddColumnOperation builders as a single
 * tuple, in declaration order. Each call fixes the CLR type, the exact PostgreSQL store type,
 * nullability and, for strings, a maximum length. No column names, keys or defaults are set here,
 * and the lambda keeps no state, so every invocation yields fresh builders for whatever
 * ColumnsBuilder it receives.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <summary>
        /// The tuple's element order is its only identity, so inserting, removing or reordering a
        /// Column call shifts every later position and must be matched by the tuple type above,
        /// which has to list exactly 24 builders. Of the 24 columns, 10 are nullable and 14 are
        /// not. For strings, maxLength equals the length in the store type, so "character
        /// varying(32)" rejects a 33-character value in the database. The long[] column maps to a
        /// native PostgreSQL "bigint[]" array rather than a separate table. The final DateTime
        /// column is stored as "timestamp with time zone".
        /// </summary>
        static Func<ColumnsBuilder, (
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>)> DefineColumns38 = (table) => (
            table.Column<Guid>(
                type: "uuid",
                nullable: false),
            table.Column<long>(
                type: "bigint",
                nullable: false),
            table.Column<int>(
                type: "integer",
                nullable: false),
            table.Column<int>(
                type: "integer",
                nullable: false),
            table.Column<int>(
                type: "integer",
                nullable: false),
            table.Column<string>(
                type: "character varying(4096)",
                maxLength: 4096,
                nullable: true),
            table.Column<long>(
                type: "bigint",
                nullable: false),
            table.Column<string>(
                type: "character varying(32)",
                maxLength: 32,
                nullable: true),
            table.Column<string>(
                type: "character varying(32)",
                maxLength: 32,
                nullable: true),
            table.Column<string>(
                type: "character varying(2048)",
                maxLength: 2048,
                nullable: true),
            table.Column<int>(
                type: "integer",
                nullable: false),
            table.Column<long>(
                type: "bigint",
                nullable: true),
            table.Column<long>(
                type: "bigint",
                nullable: true),
            table.Column<long[]>(
                type: "bigint[]",
                nullable: true),
            table.Column<bool>(
                type: "boolean",
                nullable: false),
            table.Column<bool>(
                type: "boolean",
                nullable: false),
            table.Column<long>(
                type: "bigint",
                nullable: false),
            table.Column<string>(
                type: "character varying(256)",
                maxLength: 256,
                nullable: true),
            table.Column<long>(
                type: "bigint",
                nullable: false),
            table.Column<long>(
                type: "bigint",
                nullable: true),
            table.Column<long>(
                type: "bigint",
                nullable: false),
            table.Column<long>(
                type: "bigint",
                nullable: false),
            table.Column<long>(
                type: "bigint",
                nullable: false),
            table.Column<DateTime>(
                type: "timestamp with time zone",
                nullable: true));
    }
}
