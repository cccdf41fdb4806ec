/*
 * Builds the eighteen column definitions of one PostgreSQL table for the InitialSchema migration
 * and returns them together as a MachineStateRow. Each table.Column call yields an
 * AddColumnOperation builder that carries its store type, nullability and length. The builders go
 * to the row constructor in the order they were created.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

/// <inheritdoc />
public partial class InitialSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Every type argument is the same ColumnOperation, so swapping two constructor arguments
        /// would still compile but would place a column in the wrong slot of the row.
        /// </summary>
        internal MachineStateRow<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildColumns46(ColumnsBuilder table)
        {
            // IdentityByDefaultColumn makes PostgreSQL generate the key when an insert leaves it
            // out, while still accepting an explicitly supplied value.
            var id = table.Column<long>(type: "bigint", nullable: false)
                .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
            var column2 = table.Column<Guid>(type: "uuid", nullable: false);
            var column3 = table.Column<int>(type: "integer", nullable: false);
            var column4 = table.Column<int>(type: "integer", nullable: false);
            var column5 = table.Column<bool>(type: "boolean", nullable: false);
            var column6 = table.Column<int>(type: "integer", nullable: false);
            var column7 = table.Column<int>(type: "integer", nullable: false);
            // The maxLength argument repeats the length already in the store type, so the model's
            // limit and the varchar(32) column agree.
            var column8 = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true);
            var column9 = table.Column<int>(type: "integer", nullable: false);
            var column10 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
            var column11 = table.Column<int>(type: "integer", nullable: false);
            // 262144 is 256 × 1024 characters, a length limit that PostgreSQL enforces for this
            // nullable varchar.
            var column12 = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true);
            var column13 = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true);
            // PostgreSQL bytea has no declared length, so the 16777216-byte (16 × 1024 × 1024)
            // maxLength stays on the operation and does not appear in the column type.
            var column14 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true);
            var column15 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true);
            var column16 = table.Column<int>(type: "integer", nullable: false);
            var column17 = table.Column<long>(type: "bigint", nullable: false);
            var column18 = table.Column<long>(type: "bigint", nullable: false);

            return new MachineStateRow<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                id, column2, column3, column4, column5, column6, column7, column8, column9,
                column10, column11, column12, column13, column14, column15, column16, column17, column18);
        }
    }
}
