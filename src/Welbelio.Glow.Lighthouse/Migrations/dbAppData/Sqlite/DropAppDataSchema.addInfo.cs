/*
 * Builds a fixed, ordered set of thirty SQLite column definitions for an EF Core migration. The
 * static helper takes a ColumnsBuilder, calls Column once per column and returns the resulting
 * AddColumnOperation builders together in a single OperationBuilderTuple4 value. Nothing is shared
 * or cached: each call asks the given builder for fresh definitions. Every element of the tuple
 * has the same type, so their meaning rests only on position.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <summary>
        /// Each of the thirty type arguments is the same
        /// OperationBuilder&lt;AddColumnOperation&gt;, so the compiler cannot catch a reordered or
        /// swapped column. Adding or removing a column means changing this list and the constructor
        /// arguments below by the same amount and at the same position.
        /// </summary>
        static internal OperationBuilderTuple4<
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>, 
            OperationBuilder<AddColumnOperation>
            > addInfo(ColumnsBuilder table)
        {
            // Arguments fill the tuple in order. The Guid column is first and is stored as TEXT,
            // longs and ints are stored as INTEGER, and byte arrays as BLOB. No call passes a
            // column name. The maxLength values are powers of two, for example 16777216 = 2^24
            // bytes for the two BLOBs and 262144 = 2^18 for the two long TEXT columns, and SQLite
            // itself does not enforce declared lengths. Only the string, byte[] and two long
            // columns (26th and 30th) allow null.
            return new(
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
            table.Column<long>(type: "INTEGER", nullable: true)
            );
        }

    }
}
