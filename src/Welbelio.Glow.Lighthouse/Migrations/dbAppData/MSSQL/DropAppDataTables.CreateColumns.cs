/*
 * Builds the column set for one SQL Server table as thirty positional column builders, none of
 * which is given a name here. EF Core's table builder takes the object returned by a columns
 * lambda and names each unnamed column after the matching property of that object. Each slot's
 * position therefore decides which column it becomes. A sibling part of this partial class
 * supplies the ColumnsBuilder and uses the result.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns a new tuple each call and only describes columns; nothing reaches the
            /// database until the migration that consumes it runs. The thirty type arguments must
            /// stay in step with the thirty arguments below, or the construction no longer
            /// compiles.
            /// </summary>
            internal OperationBuilderTuple4<
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> CreateColumns( ColumnsBuilder table )
            {
                // Arguments are positional, so swapping two lines of the same CLR type still
                // compiles but silently swaps those columns' definitions. For example, moving the
                // nullable bigint in slot 26 into slot 25 makes slot 25 accept NULL and slot 26
                // NOT NULL. The explicit type string is the SQL store type. So "nvarchar(max)"
                // with maxLength 4096 creates an unbounded column, and the 4096 is only recorded
                // on the operation. Likewise "varbinary(max)" carries the 16777216 limit only as
                // metadata. The bounded strings, such as nvarchar(32) and nvarchar(1024), repeat
                // their limit in both places. Every int, Guid and byte-free bigint is non-nullable
                // except the bigints in slots 26 and 30.
                return new OperationBuilderTuple4<
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    table.Column<Guid>( type: "uniqueidentifier", nullable: false ),
                    table.Column<long>( type: "bigint", nullable: false ),
                    table.Column<int>( type: "int", nullable: false ),
                    table.Column<int>( type: "int", nullable: false ),
                    table.Column<int>( type: "int", nullable: false ),
                    table.Column<int>( type: "int", nullable: false ),
                    table.Column<long>( type: "bigint", nullable: false ),
                    table.Column<string>( type: "nvarchar(max)", maxLength: 4096, nullable: true ),
                    table.Column<byte[]>( type: "varbinary(max)", maxLength: 16777216, nullable: true ),
                    table.Column<int>( type: "int", nullable: false ),
                    table.Column<byte[]>( type: "varbinary(max)", maxLength: 16777216, nullable: true ),
                    table.Column<long>( type: "bigint", nullable: false ),
                    table.Column<int>( type: "int", nullable: false ),
                    table.Column<int>( type: "int", nullable: false ),
                    table.Column<int>( type: "int", nullable: false ),
                    table.Column<int>( type: "int", nullable: false ),
                    table.Column<string>( type: "nvarchar(1024)", maxLength: 1024, nullable: true ),
                    table.Column<int>( type: "int", nullable: false ),
                    table.Column<string>( type: "nvarchar(max)", maxLength: 262144, nullable: true ),
                    table.Column<string>( type: "nvarchar(max)", maxLength: 262144, nullable: true ),
                    table.Column<string>( type: "nvarchar(32)", maxLength: 32, nullable: true ),
                    table.Column<string>( type: "nvarchar(32)", maxLength: 32, nullable: true ),
                    table.Column<string>( type: "nvarchar(1024)", maxLength: 1024, nullable: true ),
                    table.Column<string>( type: "nvarchar(256)", maxLength: 256, nullable: true ),
                    table.Column<long>( type: "bigint", nullable: false ),
                    table.Column<long>( type: "bigint", nullable: true ),
                    table.Column<long>( type: "bigint", nullable: false ),
                    table.Column<long>( type: "bigint", nullable: false ),
                    table.Column<long>( type: "bigint", nullable: false ),
                    table.Column<long>( type: "bigint", nullable: true ) );
            }
        }
    }
}
