/*
 * Describes 24 columns for a PostgreSQL create-table step of the InitialSchema migration, giving
 * each a store type, length and nullability, and returns them together as one generic tuple value.
 * The method calls Column on the ColumnsBuilder it is given once per column, in a fixed order. No
 * column names are passed, so a column's position in the result is the only thing that identifies
 * it here. It shares no state and reads nothing but its argument.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// All 24 type arguments are the same ColumnOp alias. The compiler therefore cannot
            /// catch two column definitions being swapped, and inserting or removing one shifts
            /// every later position. Any change must keep the count and order of the Column calls
            /// in step with the 24 type arguments.
            /// </summary>
            internal ColumnBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineColumns43(ColumnsBuilder table)
            {
                // Seven bigint columns are non-nullable, along with the uuid, the four integers
                // and the two booleans, so these must always hold a value. The other three
                // bigints, the bigint[] array, the five strings and the timestamp with time zone
                // column allow NULL. For each string column the length appears twice: once inside
                // the store type, such as character varying(32), and once as maxLength. Changing
                // one without the other leaves them disagreeing. For example, moving the 2048
                // column to 4096 means editing both values.
                return new ColumnBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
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
