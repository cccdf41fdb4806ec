/*
 * Describes twenty-four columns for an Entity Framework Core migration on PostgreSQL, one call to
 * the given ColumnsBuilder per column, and returns them together in a single ColumnBuilderTuple2
 * value. Each call sets the CLR type, the PostgreSQL store type and nullability, and no column
 * name is passed here. The method belongs to the nested ColumnDefinitions class of the
 * InitialSchema migration, so it builds these columns only when a caller supplies the table's
 * ColumnsBuilder.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using System;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
    using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// All twenty-four type arguments of the result are the same AddColumnOperation
            /// builder, so the compiler cannot catch two columns swapped in order; only each
            /// argument's position tells them apart.
            /// </summary>
            internal ColumnBuilderTuple2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildColumns_InitialSchema_171(ColumnsBuilder table)
            {
                // Each string column's maxLength equals the length in its character varying type,
                // for example 4096 with character varying(4096). Value types marked nullable:
                // true, such as the bigint columns in the twelfth and thirteenth places and the
                // final timestamp with time zone, become nullable columns, and the bigint[] array
                // column also accepts null.
                return new ColumnBuilderTuple2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long[]>(type: "bigint[]", nullable: true),
                    table.Column<bool>(type: "boolean", nullable: false),
                    table.Column<bool>(type: "boolean", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<DateTime>(type: "timestamp with time zone", nullable: true));
            }
        }
    }
}
