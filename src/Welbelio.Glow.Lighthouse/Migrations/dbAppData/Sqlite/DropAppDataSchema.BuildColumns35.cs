/*
 * Defines the column set of one table for a SQLite migration, as twenty-four column builders
 * created in a fixed order from the ColumnsBuilder passed in. The columns carry no names here, so
 * each one is known only by its position in the returned tuple. Every column gets an explicit
 * SQLite storage type: Guid and DateTime values map to TEXT, and int, long and bool values map to
 * INTEGER. String lengths are set through maxLength, although SQLite does not enforce a declared
 * length on TEXT columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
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
            /// Each of the 24 type arguments is the AddColumnOperation builder alias, one per slot,
            /// so the number of type arguments must match the number of constructor arguments
            /// below. Adding or removing a column means editing both lists together.
            /// </summary>
            internal ColumnBuilderTuple2<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildColumns35(ColumnsBuilder table)
            {
                // Argument order sets the slot of each column, so swapping two arguments silently
                // changes which definition a consumer finds at that position. For example, slot 1
                // is the non-null Guid and slot 24 is the nullable DateTime. Nullability matches
                // the CLR types: int, long and bool columns are non-null except the nullable longs
                // in slots 12, 13 and 20, and every string column allows null. Only five strings
                // set maxLength: 4096 in slot 6, 32 in slots 8 and 9, 2048 in slot 10 and 256 in
                // slot 18, while the string in slot 14 has no length. The two bool columns in
                // slots 15 and 16 are stored as INTEGER, because SQLite has no separate boolean
                // type.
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
