/*
 * Builds the column definitions for one table in a migration that targets SQLite. A single method
 * takes EF Core's ColumnsBuilder and creates 24 column builders, one for each type parameter of
 * the returned tuple. The builders are passed in a fixed order. No name argument is given to any
 * of them, so a builder's position in the tuple is all that ties it to a column. The CLR types map
 * onto SQLite's storage classes as follows: Guid, string and DateTime use TEXT, and long, int and
 * bool use INTEGER.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperationBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

/// <inheritdoc />
public partial class DropAppDataSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Returns the 24 builders in one tuple, and every element has the same builder type.
        /// Because all the elements share that type, the compiler cannot catch two columns being
        /// swapped or one being dropped. Moving a single entry therefore gives its definition to a
        /// different column. Any added or removed column must change the type arguments here, the
        /// constructor call below, and every caller that reads elements by position.
        /// </summary>
        internal ColumnBuilderTuple2<ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder> BuildColumns_130(ColumnsBuilder table)
        {
            // Nullability comes only from the nullable flag. For example, the long columns at
            // positions 12, 13 and 20 are the only ones that allow NULL, and the other long
            // columns are NOT NULL. The maxLength values of 4096, 2048, 256 and 32 are stored with
            // the string columns' definitions. SQLite does not enforce a length on TEXT, so these
            // limits are not checked by the database. The final DateTime column is stored as
            // nullable TEXT.
            return new ColumnBuilderTuple2<ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder>(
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
