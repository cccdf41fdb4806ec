/*
 * Declares the columns of one PostgreSQL table for an Entity Framework Core migration. A nested
 * sealed helper takes a ColumnsBuilder, the kind EF Core passes into a table-creation callback. It
 * returns one AddColumnOperation builder per column, packed by position into a single 30-slot
 * tuple. No column names are passed here, so a builder's slot position is the only thing tying it
 * to its column. The helper keeps no state: each call creates new builders from the table builder
 * it is given.
 */
using System;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            #pragma warning disable CA1062

            /// <summary>
            /// Each table.Column&lt;T&gt; call creates an AddColumnOperation builder from the CLR
            /// type, store type, nullability and, where given, maximum length. For example, slot 8
            /// is a nullable string stored as character varying(4096) with maxLength 4096. Slots 9
            /// and 11 are nullable bytea columns capped at 16777216 bytes, which is 2^24. Every
            /// Guid, int and long column is declared non-nullable except slots 26 and 30, which are
            /// bigint columns that accept NULL. The table argument is used without a check, so a
            /// null table throws NullReferenceException on the first Column call.
            /// </summary>
            internal global::OperationBuilderTuple4<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns(ColumnsBuilder table)
            {
                // The argument order fixes the slot order. It runs uuid, then bigint, then four
                // integers, then bigint, and continues to the final nullable bigint in slot 30.
                // Whatever reads the tuple gets the builders in exactly this order. Adding,
                // removing or reordering a column means editing the 30 type arguments in both the
                // return type and this constructor. Each varchar length is written twice, once in
                // the type text and once in maxLength: 262144 for slots 19 and 20, 32 for slots 21
                // and 22, and 1024 for slots 17 and 23. The two copies must be changed together to
                // stay equal.
                return new global::OperationBuilderTuple4<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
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
                    table.Column<int>(
                        type: "integer",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<string>(
                        type: "character varying(4096)",
                        maxLength: 4096,
                        nullable: true),
                    table.Column<byte[]>(
                        type: "bytea",
                        maxLength: 16777216,
                        nullable: true),
                    table.Column<int>(
                        type: "integer",
                        nullable: false),
                    table.Column<byte[]>(
                        type: "bytea",
                        maxLength: 16777216,
                        nullable: true),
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
                    table.Column<string>(
                        type: "character varying(32)",
                        maxLength: 32,
                        nullable: true),
                    table.Column<string>(
                        type: "character varying(32)",
                        maxLength: 32,
                        nullable: true),
                    table.Column<string>(
                        type: "character varying(1024)",
                        maxLength: 1024,
                        nullable: true),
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
                    table.Column<long>(
                        type: "bigint",
                        nullable: true));
            }

            #pragma warning restore CA1062
        }
    }
}
