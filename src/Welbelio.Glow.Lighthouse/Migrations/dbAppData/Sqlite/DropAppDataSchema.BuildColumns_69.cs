/*
 * Describes the 30 columns of one SQLite table for an Entity Framework Core migration and returns
 * them as one positional tuple. The single method asks the supplied ColumnsBuilder for each column
 * in turn. It does not name any column, so whatever consumes the tuple must rely on each column's
 * position alone. Each AddColumnOperation builder comes back unchanged from ColumnsBuilder.Column,
 * so a caller can still configure it further.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

/// <inheritdoc />
public partial class DropAppDataSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Each of the 30 type arguments is the same OperationBuilder&lt;AddColumnOperation&gt;, so
        /// the compiler cannot catch two columns being swapped. Adding, removing or reordering a
        /// column means editing this return type, the constructor call below and every reader of
        /// the result together. Only the builder passed in as table is used and no state is kept
        /// between calls, so each call produces a new set of builders. The declared SQLite types
        /// follow the CLR types: Guid is stored as TEXT, int and long as INTEGER, and byte[] as
        /// BLOB.
        /// </summary>
        internal OperationBuilderTuple4<
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns_69(ColumnsBuilder table)
        {
            // Arguments are listed in tuple order, and their position is their only identity.
            // Every int, long and Guid column is NOT NULL except positions 26 and 30, which are
            // nullable long values. Every string and byte[] column allows null. Only the string
            // and BLOB columns carry a maxLength. The two BLOB limits of 16777216 are 2^24 bytes
            // (16 MiB), and the two largest TEXT limits of 262144 are 2^18 (256 Ki) characters.
            // The other TEXT limits are 4096, 1024 (twice), 256 and 32 (twice). SQLite does not
            // enforce these declared lengths itself; they are only recorded on each
            // AddColumnOperation.
            return new OperationBuilderTuple4<
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                table.Column<Guid>(type: "TEXT", nullable: false),
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                table.Column<int>(type: "INTEGER", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<long>(type: "INTEGER", nullable: true),
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<long>(type: "INTEGER", nullable: false),
                table.Column<long>(type: "INTEGER", nullable: true));
        }
    }
}
