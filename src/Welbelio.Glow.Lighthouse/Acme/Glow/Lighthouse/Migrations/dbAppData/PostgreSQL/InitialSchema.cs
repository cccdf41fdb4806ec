/*
 * Defines, for an Entity Framework Core migration targeting PostgreSQL, 24 column definitions that
 * are built from a ColumnsBuilder and handed back as one typed tuple. The definitions live in a
 * nested partial class of the migration and use explicit PostgreSQL store types, so the generated
 * SQL does not depend on provider defaults. The tuple's 24 type arguments match the 24 columns.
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
            /// Only describes columns and runs no SQL; the caller must pass the ColumnsBuilder of
            /// the table being created. It returns the 24 resulting builders in declaration order.
            /// </summary>
            internal ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildColumns40(ColumnsBuilder table)
            {
                // Position is the only thing that ties each builder to its tuple slot, because no
                // column names appear here, so inserting, removing or reordering a line shifts
                // every later column into a different slot. Each string column's maxLength equals
                // its varchar length, for example 4096 for character varying(4096). The long[]
                // column maps to the PostgreSQL array type bigint[]. The final DateTime column
                // uses timestamp with time zone and is the only nullable date here.
                return new ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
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
