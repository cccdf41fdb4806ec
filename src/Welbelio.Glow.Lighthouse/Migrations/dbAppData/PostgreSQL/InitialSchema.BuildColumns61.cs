/*
 * Builds a batch of 24 PostgreSQL column definitions for the initial-schema migration and returns
 * them together as one positional tuple. The method only declares types, lengths and nullability
 * through the supplied ColumnsBuilder; it creates no table itself. The builders carry no column
 * names, so each column is known only by its slot in the tuple, and the order of the arguments is
 * the contract with whatever consumes the result. Changing the order, the count or a type argument
 * shifts every later slot out of line.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Turns the given ColumnsBuilder into 24 AddColumnOperation builders, one per generic
            /// slot, and returns them in a fixed order. The table argument must already belong to
            /// the table being created, since each Column call records its operation against that
            /// builder. All 24 type arguments are the same builder type, so the compiler cannot
            /// catch a swapped pair; only the order of the calls below decides which definition
            /// fills which slot.
            /// </summary>
            internal ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildColumns61(ColumnsBuilder table)
            {
                // Value types marked nullable: false become NOT NULL, while the nullable bigint,
                // bigint[] and timestamp columns accept NULL. Each string column's maxLength
                // equals the length in its type. For example, 32 pairs with character varying(32)
                // and 4096 with character varying(4096). Counting the calls, the first is the uuid
                // column, and the last is a nullable timestamp with time zone column as slot 24.
                return new ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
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
    }
}
