/*
 * Defines the columns of one PostgreSQL table for an Entity Framework Core migration and returns
 * them bundled in one object. `BuildColumns38` receives the table's `ColumnsBuilder`, calls
 * `Column` once per column in a fixed order, and passes the 18 resulting builders positionally
 * into a `MachineStateRow` with 18 type arguments.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Each `table.Column` call yields an `OperationBuilder&lt;AddColumnOperation&gt;`
            /// describing one column. The result carries them in declaration order, so the position
            /// of each argument in the returned object is what identifies its column.
            /// </summary>
            internal MachineStateRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns38(ColumnsBuilder table)
            {
                // The key-like `bigint` uses identity-by-default generation. PostgreSQL fills the
                // value when an insert omits it, but an explicit value is still accepted. The
                // column is non-nullable.
                OperationBuilder<AddColumnOperation> builder1 = table.Column<long>(type: "bigint", nullable: false).Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                OperationBuilder<AddColumnOperation> builder2 = table.Column<Guid>(type: "uuid", nullable: false);
                OperationBuilder<AddColumnOperation> builder3 = table.Column<int>(type: "integer", nullable: false);
                OperationBuilder<AddColumnOperation> builder4 = table.Column<int>(type: "integer", nullable: false);
                OperationBuilder<AddColumnOperation> builder5 = table.Column<bool>(type: "boolean", nullable: false);
                OperationBuilder<AddColumnOperation> builder6 = table.Column<int>(type: "integer", nullable: false);
                OperationBuilder<AddColumnOperation> builder7 = table.Column<int>(type: "integer", nullable: false);
                // The `maxLength` argument matches the length in the type string, and `nullable:
                // true` lets this column hold NULL while the integer columns around it cannot.
                OperationBuilder<AddColumnOperation> builder8 = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true);
                OperationBuilder<AddColumnOperation> builder9 = table.Column<int>(type: "integer", nullable: false);
                OperationBuilder<AddColumnOperation> builder10 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
                OperationBuilder<AddColumnOperation> builder11 = table.Column<int>(type: "integer", nullable: false);
                // Both large text columns share the same character limit. The type string and
                // `maxLength` carry the same number, so changing one without the other leaves the
                // migration metadata and the SQL type out of step.
                OperationBuilder<AddColumnOperation> builder12 = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true);
                OperationBuilder<AddColumnOperation> builder13 = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true);
                // PostgreSQL `bytea` takes no length modifier, so the 16777216 limit appears only
                // as `maxLength` in the migration metadata and not in the column type itself.
                OperationBuilder<AddColumnOperation> builder14 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true);
                OperationBuilder<AddColumnOperation> builder15 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true);
                OperationBuilder<AddColumnOperation> builder16 = table.Column<int>(type: "integer", nullable: false);
                OperationBuilder<AddColumnOperation> builder17 = table.Column<long>(type: "bigint", nullable: false);
                // The eighteenth column is built inline rather than stored in a local. C#
                // evaluates arguments left to right, so its `Column` call still runs after
                // `builder17`, keeping the creation order equal to the argument order.
                return new MachineStateRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(builder1, builder2, builder3, builder4, builder5, builder6, builder7, builder8, builder9, builder10, builder11, builder12, builder13, builder14, builder15, builder16, builder17, table.Column<long>(type: "bigint", nullable: false));
            }
        }
    }
}
