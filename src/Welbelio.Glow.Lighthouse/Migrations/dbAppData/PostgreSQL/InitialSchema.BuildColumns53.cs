/*
 * Builds the column definitions for one PostgreSQL table in the initial schema migration. A single
 * method takes EF Core's ColumnsBuilder, calls Column<T> once per column with an explicit store
 * type and nullability (plus a length for strings), and packs the twenty-four resulting
 * AddColumnOperation builders into a positional tuple. No column names are set here, so each
 * column is known only by its slot in the tuple. Reordering, inserting or removing a call
 * therefore shifts every later slot.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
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
            /// Each call adds fresh builders through table and keeps no state between calls. The
            /// tuple's 24 type arguments correspond one to one with the 24 Column calls below.
            /// Adding or removing a column means changing the generic arity both in this signature
            /// and in the constructor call, or the code will not compile.
            /// </summary>
            internal ColumnBuilderTuple2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildColumns53(ColumnsBuilder table)
            {
                // Every string column sets both the store type character varying(n) and maxLength
                // n, which must stay equal: slot 6 is 4096 and 4096, slots 8 and 9 are 32, slot 10
                // is 2048 and slot 18 is 256. All five strings allow null. The int and bool
                // columns and the uuid in slot 1 are non-null. Among the bigint columns, slots 12,
                // 13 and 20 allow null and the rest do not. Slot 14 is a PostgreSQL bigint[] array
                // built from long[]. Slot 24, the last, is a nullable timestamp with time zone
                // built from DateTime.
                return new ColumnBuilderTuple2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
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
