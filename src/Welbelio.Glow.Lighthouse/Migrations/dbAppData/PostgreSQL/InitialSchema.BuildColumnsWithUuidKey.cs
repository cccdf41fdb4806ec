/*
 * Defines thirty PostgreSQL column operations for one table of the initial schema, all created on
 * the caller's ColumnsBuilder and returned together in a single positional tuple. The method
 * declares only store types, lengths and nullability, and passes no column names, so each column
 * is identified solely by its place in the tuple. The partial ColumnDefinitions class lets this
 * definition sit beside other column sets of the same InitialSchema migration.
 */
using System;
using Microsoft.EntityFrameworkCore;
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
            /// Returns thirty elements, matching the thirty ColumnOperation type arguments, so
            /// adding or removing a column means changing both type argument lists and the argument
            /// list together. The first element is the uuid column; the rest follow in a fixed
            /// order that consumers read by position.
            /// </summary>
            internal OperationBuilderTuple4<
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> BuildColumnsWithUuidKey(ColumnsBuilder table)
            {
                // Order is load-bearing. Swapping two arguments silently changes which position
                // gets which type. For example, position 26 is a nullable bigint while position 25
                // is not. In every shown case, value-typed columns (uuid, integer, bigint) are
                // non-null except positions 26 and 30, and every string and byte array column is
                // nullable. The bytea columns carry a maxLength of 16777216 while their store type
                // stays plain bytea, so that limit is recorded only on the operation. The varchar
                // columns put their length both in the type string and in maxLength, and these two
                // must agree.
                return new OperationBuilderTuple4<
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true));
            }
        }
    }
}
