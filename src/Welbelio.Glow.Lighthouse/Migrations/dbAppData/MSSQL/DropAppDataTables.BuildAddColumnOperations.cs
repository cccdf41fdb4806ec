/*
 * Builds the column definitions for one SQL Server table as 24 EF Core column builders, all
 * created from the ColumnsBuilder passed in. Each builder carries a store type and nullability,
 * and some string columns also carry a maximum length. They are returned packed into a single
 * ColumnBuilderTuple2. The order of the arguments decides which tuple slot holds which column.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Every builder is created by calling Column&lt;T&gt; on table, so table must not be
            /// null. Moving or removing an argument shifts every later column into a different slot
            /// and would no longer match the 24 type parameters.
            /// </summary>
            internal ColumnBuilderTuple2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildAddColumnOperations(ColumnsBuilder table)
            {
                // The first positional argument of Column<T> is the store type, so the quoted
                // strings are SQL Server types, not column names. No name is passed here. The CLR
                // type and the store type are paired: Guid maps to uniqueidentifier, long to
                // bigint, int to int, bool to bit, string to nvarchar and DateTime to datetime2. A
                // long column with nullable: true still uses the non-nullable long type argument,
                // and only the column itself accepts NULL.
                return new ColumnBuilderTuple2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>("uniqueidentifier", nullable: false),
                    table.Column<long>("bigint", nullable: false),
                    table.Column<int>("int", nullable: false),
                    table.Column<int>("int", nullable: false),
                    table.Column<int>("int", nullable: false),
                    table.Column<string>("nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>("bigint", nullable: false),
                    table.Column<string>("nvarchar(32)", maxLength: 32, nullable: true),
                    table.Column<string>("nvarchar(32)", maxLength: 32, nullable: true),
                    table.Column<string>("nvarchar(2048)", maxLength: 2048, nullable: true),
                    table.Column<int>("int", nullable: false),
                    table.Column<long>("bigint", nullable: true),
                    table.Column<long>("bigint", nullable: true),
                    table.Column<string>("nvarchar(max)", nullable: true),
                    table.Column<bool>("bit", nullable: false),
                    table.Column<bool>("bit", nullable: false),
                    table.Column<long>("bigint", nullable: false),
                    table.Column<string>("nvarchar(256)", maxLength: 256, nullable: true),
                    table.Column<long>("bigint", nullable: false),
                    table.Column<long>("bigint", nullable: true),
                    table.Column<long>("bigint", nullable: false),
                    table.Column<long>("bigint", nullable: false),
                    table.Column<long>("bigint", nullable: false),
                    table.Column<DateTime>("datetime2", nullable: true));
            }
        }
    }
}
