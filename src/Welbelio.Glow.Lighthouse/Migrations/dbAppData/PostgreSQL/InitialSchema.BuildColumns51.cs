/*
 * Builds the definitions of twenty-four PostgreSQL columns for a table created in the
 * InitialSchema migration and returns them packed in one ColumnBuilderTuple2 value. The column
 * builders are made through the ColumnsBuilder passed in, so they belong to whichever table
 * operation supplied it. No column name is passed here, so each column is identified only by its
 * position in the returned tuple. The order of the constructor arguments is therefore the contract
 * with whatever reads the tuple: swapping two arguments of the same CLR type would still compile
 * but would give columns the wrong types or lengths.
 */
#pragma warning disable CS8602
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Takes no state from the enclosing ColumnDefinitions instance and only calls
            /// table.Column once per column. Each call returns an OperationBuilder for an
            /// AddColumnOperation, which is why every type argument of the tuple is
            /// AddColumnBuilder. The return type has to list exactly as many AddColumnBuilder
            /// arguments as there are columns, twenty-four here.
            /// </summary>
            internal ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildColumns51(ColumnsBuilder table)
            {
                // Database nullability comes only from the nullable argument, not from the CLR
                // type. For example, the twelfth column is declared as long but with nullable:
                // true, so PostgreSQL allows NULL in it. Each maxLength matches the length in its
                // character varying type, such as 4096 for the sixth column. The last column is a
                // nullable timestamp with time zone.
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
