/*
 * Defines the columns of one PostgreSQL table for the initial schema migration as eighteen column
 * builders, each created from the supplied ColumnsBuilder and passed positionally to a
 * MachineStateRow. Every generic argument is the same add-column builder type, so constructor
 * argument order alone ties each builder to its slot, and reordering the calls would silently move
 * definitions into different slots without a compile error.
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
            /// Returns the builders rather than finished columns, so each slot still holds an
            /// OperationBuilder that can take further annotations.
            /// </summary>
            internal MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildTableColumns3(ColumnsBuilder table)
            {
                // The first column is a non-nullable bigint using Npgsql's IdentityByDefault
                // strategy, so PostgreSQL generates its value unless an insert supplies one. Text
                // columns state their limit twice, as character varying(n) and as a matching
                // maxLength, for example 32, 1024 or 262144. The two bytea type strings carry no
                // length, so their 16777216 maxLength is not part of the column type.
                return new MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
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
