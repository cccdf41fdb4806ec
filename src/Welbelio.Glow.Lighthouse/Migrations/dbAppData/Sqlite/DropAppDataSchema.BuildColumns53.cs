/*
 * Declares twenty-four SQLite column shapes through Entity Framework Core's ColumnsBuilder and
 * returns the resulting operation builders together in one tuple. The one method takes the builder
 * it is given, calls Column<T> once per column, and keeps each result in the order it was made.
 * Nothing here names a column, so the position of each builder in the returned tuple is what
 * identifies it to the caller. Nullable reference annotations are turned off for the file, so the
 * string-typed columns raise no nullability warnings whatever their nullable argument says.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Creates twenty-four columns in a fixed order and returns them as one
            /// ColumnBuilderTuple2. The first twenty-three results are held in t1 to t23, and the
            /// twenty-fourth is created inside the return expression. C# evaluates constructor
            /// arguments from left to right, so that last DateTime column is still created after
            /// t23. Moving, adding or removing a Column call shifts every later slot by one, so the
            /// caller then reads the wrong column from each of those slots.
            /// </summary>
            internal global::ColumnBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildColumns53(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // The short alias changes no behaviour, since every Column call below goes through
                // the same ColumnsBuilder instance that came in as table.
                var _ = table;
                // The first argument is the store type, so each column states its SQLite type
                // here. EF Core's SQLite provider stores a Guid as TEXT, and that is why this
                // column is TEXT and not a numeric type.
                var t1 = _.Column<System.Guid>(
                    "TEXT",
                    nullable: false);

                // long and int both map to SQLite INTEGER, so t2 to t5 have the same store type.
                // Only the CLR type argument tells them apart for the model.
                var t2 = _.Column<long>(
                    "INTEGER",
                    nullable: false);

                var t3 = _.Column<int>(
                    "INTEGER",
                    nullable: false);

                var t4 = _.Column<int>(
                    "INTEGER",
                    nullable: false);

                var t5 = _.Column<int>(
                    "INTEGER",
                    nullable: false);

                // maxLength 4096 is kept in the column metadata, but SQLite does not enforce
                // length on TEXT. A longer value can still be stored unless the model or
                // application checks it.
                var t6 = _.Column<string>(
                    "TEXT",
                    maxLength: 4096,
                    nullable: true);

                var t7 = _.Column<long>(
                    "INTEGER",
                    nullable: false);

                // t8 and t9 are defined the same way: nullable TEXT with a maxLength of 32. Only
                // their tuple positions tell them apart, so swapping the two calls swaps the
                // meaning of the columns without any error.
                var t8 = _.Column<string>(
                    "TEXT",
                    maxLength: 32,
                    nullable: true);

                var t9 = _.Column<string>(
                    "TEXT",
                    maxLength: 32,
                    nullable: true);

                // Like 4096 above, maxLength 2048 is a hint to the model that SQLite does not
                // enforce. Because nullable is true, a missing value is stored as NULL and not as
                // an empty string.
                var t10 = _.Column<string>(
                    "TEXT",
                    maxLength: 2048,
                    nullable: true);

                var t11 = _.Column<int>(
                    "INTEGER",
                    nullable: false);

                // The generic argument is non-nullable long, but nullable: true still lets the
                // database column hold NULL. In the database definition, the nullable argument
                // decides whether NULL is allowed, not the CLR type.
                var t12 = _.Column<long>(
                    "INTEGER",
                    nullable: true);

                var t13 = _.Column<long>(
                    "INTEGER",
                    nullable: true);

                // With no maxLength, this column is plain unbounded TEXT. It is the only string
                // column here without a length hint.
                var t14 = _.Column<string>(
                    "TEXT",
                    nullable: true);

                // EF Core's SQLite provider stores bool as INTEGER, with 0 for false and 1 for
                // true. t15 and t16 are both non-nullable, so a row must supply a value for each.
                var t15 = _.Column<bool>(
                    "INTEGER",
                    nullable: false);

                var t16 = _.Column<bool>(
                    "INTEGER",
                    nullable: false);

                var t17 = _.Column<long>(
                    "INTEGER",
                    nullable: false);

                // maxLength 256 on TEXT follows the same rule as the other string columns. It is
                // recorded in metadata, SQLite does not enforce it, and the column accepts NULL.
                var t18 = _.Column<string>(
                    "TEXT",
                    maxLength: 256,
                    nullable: true);

                var t19 = _.Column<long>(
                    "INTEGER",
                    nullable: false);

                // Among the long columns from t17 to t23, only this one accepts NULL. The others
                // are declared with nullable: false, so inserting NULL into them fails.
                var t20 = _.Column<long>(
                    "INTEGER",
                    nullable: true);

                var t21 = _.Column<long>(
                    "INTEGER",
                    nullable: false);

                var t22 = _.Column<long>(
                    "INTEGER",
                    nullable: false);

                var t23 = _.Column<long>(
                    "INTEGER",
                    nullable: false);

                // This constructor receives all twenty-four builders. The DateTime column is built
                // inline as the last argument, so it fills the final slot. EF Core's SQLite
                // provider stores DateTime as TEXT, which is why the store type here is TEXT even
                // though the CLR type is a date. That column is nullable, so rows without a date
                // keep NULL.
                return new global::ColumnBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(t1, t2, t3, t4, t5, t6, t7, t8, t9, t10, t11, t12, t13, t14, t15, t16, t17, t18, t19, t20, t21, t22, t23, _.Column<System.DateTime>(
                    "TEXT",
                    nullable: true));
            }
        }
    }
}
