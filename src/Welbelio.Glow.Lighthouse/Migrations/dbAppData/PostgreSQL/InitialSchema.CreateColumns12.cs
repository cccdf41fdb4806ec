/*
 * Describes the eighteen columns of one table in the PostgreSQL migration schema, as a single
 * factory method that hands each column builder back inside a MachineStateRow. Each builder comes
 * from the ColumnsBuilder passed in, so every column is registered on that table's definition.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

public partial class InitialSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Arguments are positional, so the order of the eighteen builders decides which
        /// MachineStateRow slot each column fills; reordering them changes which slot holds which
        /// column without any compile error, because every type argument is the same ColumnBuilder.
        /// </summary>
        internal MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> CreateColumns12(ColumnsBuilder table)
        {
            // The first bigint column carries the IdentityByDefaultColumn strategy, so PostgreSQL
            // generates its values while still accepting explicit ones. Value-type columns are
            // non-nullable and string and byte[] columns are nullable. The bytea type strings
            // carry no length, so their 16777216 maxLength is not part of the column type.
            return new MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                table.Column<System.Guid>(type: "uuid", nullable: false),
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
