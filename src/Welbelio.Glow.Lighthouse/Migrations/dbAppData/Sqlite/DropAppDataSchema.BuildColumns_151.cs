/*
 * Builds the 24 column definitions for one table in the SQLite app-data migration and returns them
 * together in a single tuple. Every entry comes from the ColumnsBuilder passed in, so the caller
 * supplies the builder and decides which table the columns belong to. Each column has only a CLR
 * type, a SQLite store type, nullability and sometimes a length. No name is set here, so a
 * column's position in the tuple is what identifies it.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The return type lists exactly 24 AddColumnBuilder slots, one for each Column call
            /// below and in the same order. Adding or removing a column means changing the type
            /// arguments here and in the constructor call below, or the code will not compile.
            /// Reordering the calls changes which slot each column lands in without any compile
            /// error.
            /// </summary>
            internal ColumnBuilderTuple2<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildColumns_151(ColumnsBuilder table)
            {
                // Store types follow SQLite's affinities: Guid and DateTime map to TEXT, while
                // int, long and bool all map to INTEGER. Ten columns are nullable and fourteen are
                // required, including the leading Guid. The five length limits (4096, 32, 32, 2048
                // and 256) are recorded on the operations, but SQLite does not enforce lengths on
                // TEXT columns, so the database itself will accept longer values. The one string
                // column without a maxLength has no length limit.
                return new ColumnBuilderTuple2<
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<Guid>(
                        type: "TEXT",
                        nullable: false),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 4096,
                        nullable: true),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 32,
                        nullable: true),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 32,
                        nullable: true),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 2048,
                        nullable: true),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: true),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: true),
                    table.Column<string>(
                        type: "TEXT",
                        nullable: true),
                    table.Column<bool>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<bool>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 256,
                        nullable: true),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: true),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<DateTime>(
                        type: "TEXT",
                        nullable: true));
            }
        }
    }
}
