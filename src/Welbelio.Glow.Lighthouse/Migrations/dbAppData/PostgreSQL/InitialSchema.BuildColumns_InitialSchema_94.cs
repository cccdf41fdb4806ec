/*
 * Supplies one table's thirty column definitions for the PostgreSQL initial-schema migration. It
 * is a nested partial helper of the migration class. The single method receives the table's
 * ColumnsBuilder and calls Column<T> once per column, giving each an explicit PostgreSQL store
 * type. It returns the thirty resulting builders packed into one OperationBuilderTuple4 in a fixed
 * order. The nullable-disable directive turns off nullable annotations, so the string and byte[]
 * type arguments carry no nullability markers.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The return type lists thirty AddColumnBuilder slots, exactly one per Column call
            /// below. Adding or removing a column means changing the type arguments here and at the
            /// constructor below to the same count. Slot order follows argument position: the first
            /// slot holds the uuid column and the last holds the nullable bigint.
            /// </summary>
            internal OperationBuilderTuple4<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildColumns_InitialSchema_94(ColumnsBuilder table)
            {
                // Each call's first argument is the store type, so the database column type is
                // fixed here rather than inferred from the CLR type. Columns without nullable:
                // true are NOT NULL, which covers every Guid, int and most long columns; the two
                // nullable bigints sit at positions 26 and 30. String maxLength values match the
                // length in the varchar type, for example 4096 for character varying(4096), and
                // the bytea limit 16777216 equals 16 × 1024 × 1024 bytes.
                return new OperationBuilderTuple4<
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<Guid>("uuid"),
                    table.Column<long>("bigint"),
                    table.Column<int>("integer"),
                    table.Column<int>("integer"),
                    table.Column<int>("integer"),
                    table.Column<int>("integer"),
                    table.Column<long>("bigint"),
                    table.Column<string>("character varying(4096)", maxLength: 4096, nullable: true),
                    table.Column<byte[]>("bytea", maxLength: 16777216, nullable: true),
                    table.Column<int>("integer"),
                    table.Column<byte[]>("bytea", maxLength: 16777216, nullable: true),
                    table.Column<long>("bigint"),
                    table.Column<int>("integer"),
                    table.Column<int>("integer"),
                    table.Column<int>("integer"),
                    table.Column<int>("integer"),
                    table.Column<string>("character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>("integer"),
                    table.Column<string>("character varying(262144)", maxLength: 262144, nullable: true),
                    table.Column<string>("character varying(262144)", maxLength: 262144, nullable: true),
                    table.Column<string>("character varying(32)", maxLength: 32, nullable: true),
                    table.Column<string>("character varying(32)", maxLength: 32, nullable: true),
                    table.Column<string>("character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>("character varying(256)", maxLength: 256, nullable: true),
                    table.Column<long>("bigint"),
                    table.Column<long>("bigint", nullable: true),
                    table.Column<long>("bigint"),
                    table.Column<long>("bigint"),
                    table.Column<long>("bigint"),
                    table.Column<long>("bigint", nullable: true));
            }
        }
    }
}
