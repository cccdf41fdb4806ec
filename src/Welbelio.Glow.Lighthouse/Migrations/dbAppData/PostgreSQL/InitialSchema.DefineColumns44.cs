/*
 * Builds the twenty-four column definitions for one PostgreSQL table in the initial schema
 * migration and hands them back packed into a single ColumnBuilderTuple2 object. The method only
 * describes columns: each table.Column call produces an OperationBuilder<AddColumnOperation>, and
 * none of them is given a name here. Any name has to come from whatever consumes the returned
 * object, so the slot a column lands in is what identifies it. ColumnDefinitions is a nested
 * partial class, so this method sits beside other DefineColumns members of the same migration.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

/// <inheritdoc />
public partial class InitialSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// The return type repeats OperationBuilder&lt;AddColumnOperation&gt; once per slot,
        /// twenty-four times, and the constructor call below lists the same count. Adding or
        /// removing a column therefore means changing the type arguments, the constructor type
        /// arguments and the argument list together, or the code will not compile.
        /// </summary>
        internal ColumnBuilderTuple2<
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>
            DefineColumns44(ColumnsBuilder table)
        {
            // Arguments fill the tuple slots strictly in order, so swapping two lines of the same
            // CLR type still compiles but silently moves a column definition into another slot.
            // Non-nullable value types such as uuid, integer, boolean and most bigint columns are
            // declared nullable: false. The nullable bigint columns and the timestamp with time
            // zone column use nullable: true, and their values in the model are absent rather than
            // zero. Every character varying(n) column also passes maxLength equal to n, for
            // example 4096 and 4096, keeping the store type and the length facet in step. The
            // bigint[] column maps to a long[] array.
            return new ColumnBuilderTuple2<
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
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
