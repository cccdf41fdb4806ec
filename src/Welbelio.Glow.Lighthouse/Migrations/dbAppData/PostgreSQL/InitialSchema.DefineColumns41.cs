/*
 * Builds the column definitions for one table of a PostgreSQL Entity Framework Core migration as
 * twenty-four column builders, each created through the given ColumnsBuilder. Each builder sets a
 * store type, a CLR type, nullability and, for text, a maximum length. All of them are passed in a
 * fixed order to one ColumnBuilderTuple2 value, so each column is identified by its position
 * rather than by a name.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// All twenty-four type arguments are the same AddColumnOperation builder type, one per
            /// column. Adding, removing or reordering a column therefore means changing this
            /// signature and the constructor call below together.
            /// </summary>
            internal ColumnBuilderTuple2<
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> DefineColumns41(ColumnsBuilder table)
            {
                // The argument order fixes each column's slot: the uuid column is first and the
                // nullable timestamp with time zone column is twenty-fourth. Every text column
                // repeats its length in maxLength, for example character varying(4096) with
                // maxLength 4096, and is nullable. Value-type columns are non-nullable except
                // three bigint columns and the timestamp, and bigint[] maps to a nullable long
                // array.
                return new ColumnBuilderTuple2<
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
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
