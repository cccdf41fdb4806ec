/*
 * Defines, inside an Entity Framework Core migration for PostgreSQL through Npgsql, the eighteen
 * columns of one table and returns them as a single MachineStateRow. Each table.Column call only
 * yields an AddColumnOperation builder; no database change happens until the migration runs. The
 * ColumnBuilder alias stands for that builder type and keeps the eighteen repeated type arguments
 * readable.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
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
            /// Builds all columns from the given ColumnsBuilder in one expression and returns each
            /// builder unmodified, so the caller can still reach a specific column's builder
            /// through the returned row.
            /// </summary>
            internal MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineColumns50(ColumnsBuilder table)
            {
                // Arguments are positional, so the constructor's parameter order alone decides
                // which builder lands in which slot, and reordering them silently swaps columns.
                // The first column is a non-null bigint with identity-by-default generation, so
                // PostgreSQL fills it when an insert omits it but still accepts explicit values.
                // The string columns declare matching character varying(n) types (32, 1024 and
                // 262144), so the database enforces those limits. The two bytea columns carry
                // maxLength 16777216 only as metadata, because the bytea type has no length.
                return new MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(
                        type: "bigint",
                        nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<Guid>(
                        type: "uuid",
                        nullable: false),
                    table.Column<int>(
                        type: "integer",
                        nullable: false),
                    table.Column<int>(
                        type: "integer",
                        nullable: false),
                    table.Column<bool>(
                        type: "boolean",
                        nullable: false),
                    table.Column<int>(
                        type: "integer",
                        nullable: false),
                    table.Column<int>(
                        type: "integer",
                        nullable: false),
                    table.Column<string>(
                        type: "character varying(32)",
                        maxLength: 32,
                        nullable: true),
                    table.Column<int>(
                        type: "integer",
                        nullable: false),
                    table.Column<string>(
                        type: "character varying(1024)",
                        maxLength: 1024,
                        nullable: true),
                    table.Column<int>(
                        type: "integer",
                        nullable: false),
                    table.Column<string>(
                        type: "character varying(262144)",
                        maxLength: 262144,
                        nullable: true),
                    table.Column<string>(
                        type: "character varying(262144)",
                        maxLength: 262144,
                        nullable: true),
                    table.Column<byte[]>(
                        type: "bytea",
                        maxLength: 16777216,
                        nullable: true),
                    table.Column<byte[]>(
                        type: "bytea",
                        maxLength: 16777216,
                        nullable: true),
                    table.Column<int>(
                        type: "integer",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false));
            }
        }
    }
}
