/*
 * Builds one SQLite table's column list for an Entity Framework Core migration by calling
 * ColumnsBuilder.Column<T> eighteen times on the same builder and packing the returned
 * AddColumnOperation builders into one MachineStateRow. Every call has the same shape: a store
 * type string, a CLR type, and a fixed positional argument list in which most options are null or
 * false. Only the store type, CLR type, nullability, length and one autoincrement annotation
 * differ between columns. The long, int, bool and Guid values become NOT NULL columns, while
 * strings and byte arrays become nullable TEXT and BLOB columns with a recorded maximum length. A
 * single int? local serves as both a length input and the last argument of every call, so the
 * order in which it is reassigned decides what each column receives.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        #region Nested Types

        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns the column builders in the order the Column calls run. The autoincrement
            /// long comes first and the long built inside the return expression comes last, which
            /// is also the order EF Core adds them to the table being created.
            /// </summary>
            internal MachineStateRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<
                AddColumnOperation
            >> BuildColumns_199(
                ColumnsBuilder table)
            {
                // Column<T> takes its positional arguments in EF Core's order: type, unicode,
                // maxLength, rowVersion, name, nullable, defaultValue, defaultValueSql,
                // computedColumnSql, fixedLength, comment, collation, precision, scale. The locals
                // below are passed in that order, so their names do not always match the parameter
                // they fill. For example, nullable2 lands in unicode and rowVersion lands in
                // fixedLength.
                ColumnsBuilder columnsBuilder = table;
                string storeType = "INTEGER";
                // new bool?() is a null bool?, so unicode (and fixedLength, through rowVersion
                // below) stays unset and the provider uses its defaults.
                bool? nullable = new bool?();
                bool? nullable2 = nullable;
                int? maxLength;
                maxLength = new int?();
                int? nullable3 = maxLength;
                // flag fills the rowVersion slot and flag2 fills the nullable slot; both false
                // means an ordinary NOT NULL column with no concurrency token.
                var flag = false;
                var flag2 = false;
                nullable = new bool?();
                bool? rowVersion = nullable;
                maxLength = new int?();
                // valueGeneratedOnUpdateSql is passed as precision, and the null left in maxLength
                // by the next line is passed last as scale.
                int? valueGeneratedOnUpdateSql = maxLength;
                maxLength = new int?();
                // The Sqlite:Autoincrement annotation makes the SQLite provider emit AUTOINCREMENT
                // for this INTEGER column. SQLite accepts that keyword only on an INTEGER PRIMARY
                // KEY column, and with it row ids are not reused after rows are deleted.
                OperationBuilder<AddColumnOperation> operationBuilder =
                    columnsBuilder.Column<long>(storeType, nullable2, nullable3, flag, null, flag2, null, null, null,
                        rowVersion, null, null, valueGeneratedOnUpdateSql, maxLength).Annotation(
                        "Sqlite:Autoincrement", true);
                ColumnsBuilder columnsBuilder2 = table;
                // TEXT is the store type EF Core's SQLite provider uses for Guid values; the false
                // passed in the nullable slot keeps this column NOT NULL like the numeric ones.
                string storeType2 = "TEXT";
                nullable = new bool?();
                bool? nullable4 = nullable;
                maxLength = new int?();
                int? nullable5 = maxLength;
                var flag3 = false;
                var flag4 = false;
                nullable = new bool?();
                bool? rowVersion2 = nullable;
                maxLength = new int?();
                int? valueGeneratedOnUpdateSql2 = maxLength;
                maxLength = new int?();
                OperationBuilder<AddColumnOperation> other = columnsBuilder2.Column<Guid>(storeType2, nullable4,
                    nullable5, flag3, null, flag4, null, null, null, rowVersion2, null, null, valueGeneratedOnUpdateSql2,
                    maxLength);
                ColumnsBuilder columnsBuilder3 = table;
                string storeType3 = "INTEGER";
                nullable = new bool?();
                bool? nullable6 = nullable;
                maxLength = new int?();
                int? nullable7 = maxLength;
                var flag5 = false;
                var flag6 = false;
                nullable = new bool?();
                bool? rowVersion3 = nullable;
                maxLength = new int?();
                int? valueGeneratedOnUpdateSql3 = maxLength;
                maxLength = new int?();
                // int and long columns share SQLite's INTEGER storage class. The CLR type only
                // changes how EF Core reads and writes the value, not how much the column can
                // hold.
                OperationBuilder<AddColumnOperation> other2 = columnsBuilder3.Column<int>(storeType3, nullable6,
                    nullable7, flag5, null, flag6, null, null, null, rowVersion3, null, null, valueGeneratedOnUpdateSql3,
                    maxLength);
                ColumnsBuilder columnsBuilder4 = table;
                string storeType4 = "INTEGER";
                nullable = new bool?();
                bool? nullable8 = nullable;
                maxLength = new int?();
                int? nullable9 = maxLength;
                var flag7 = false;
                var flag8 = false;
                nullable = new bool?();
                bool? rowVersion4 = nullable;
                maxLength = new int?();
                int? valueGeneratedOnUpdateSql4 = maxLength;
                maxLength = new int?();
                OperationBuilder<AddColumnOperation> other3 = columnsBuilder4.Column<int>(storeType4, nullable8,
                    nullable9, flag7, null, flag8, null, null, null, rowVersion4, null, null, valueGeneratedOnUpdateSql4,
                    maxLength);
                ColumnsBuilder columnsBuilder6 = table;
                string storeType6 = "INTEGER";
                nullable = new bool?();
                bool? nullable12 = nullable;
                maxLength = new int?();
                int? nullable13 = maxLength;
                var flag11 = false;
                var flag12 = false;
                nullable = new bool?();
                bool? rowVersion6 = nullable;
                maxLength = new int?();
                int? valueGeneratedOnUpdateSql6 = maxLength;
                maxLength = new int?();
                // bool is stored as an INTEGER column holding 0 or 1 under EF Core's SQLite
                // mapping.
                OperationBuilder<AddColumnOperation> other5 = columnsBuilder6.Column<bool>(storeType6, nullable12,
                    nullable13, flag11, null, flag12, null, null, null, rowVersion6, null, null,
                    valueGeneratedOnUpdateSql6, maxLength);
                ColumnsBuilder columnsBuilder7 = table;
                string storeType7 = "INTEGER";
                nullable = new bool?();
                bool? nullable14 = nullable;
                maxLength = new int?();
                int? nullable15 = maxLength;
                var flag13 = false;
                var flag14 = false;
                nullable = new bool?();
                bool? rowVersion7 = nullable;
                maxLength = new int?();
                int? valueGeneratedOnUpdateSql7 = maxLength;
                maxLength = new int?();
                OperationBuilder<AddColumnOperation> other6 = columnsBuilder7.Column<int>(storeType7, nullable14,
                    nullable15, flag13, null, flag14, null, null, null, rowVersion7, null, null, valueGeneratedOnUpdateSql7,
                    maxLength);
                ColumnsBuilder columnsBuilder8 = table;
                string storeType8 = "INTEGER";
                nullable = new bool?();
                bool? nullable16 = nullable;
                maxLength = new int?();
                int? nullable17 = maxLength;
                var flag15 = false;
                var flag16 = false;
                nullable = new bool?();
                bool? rowVersion8 = nullable;
                maxLength = new int?();
                int? valueGeneratedOnUpdateSql8 = maxLength;
                maxLength = new int?();
                OperationBuilder<AddColumnOperation> other7 = columnsBuilder8.Column<int>(storeType8, nullable16,
                    nullable17, flag15, null, flag16, null, null, null, rowVersion8, null, null,
                    valueGeneratedOnUpdateSql8, maxLength);
                ColumnsBuilder columnsBuilder12 = table;
                string storeType12 = "TEXT";
                // maxLength is set to 32 right before use. Every other argument of this call is
                // written inline, so the null-reset steps of the numeric blocks are not needed
                // here.
                maxLength = 32;
                // The sixth argument is true, so this TEXT column is nullable, unlike the
                // value-type columns. SQLite does not enforce a length on TEXT, so the 32 is kept
                // only as metadata on the AddColumnOperation.
                OperationBuilder<AddColumnOperation> other11 =
                    columnsBuilder12.Column<string>(storeType12, null, maxLength, false, null, true, null, null, null,
                        null, null, null, null, null);
                ColumnsBuilder columnsBuilder13 = table;
                string storeType13 = "INTEGER";
                nullable = new bool?();
                bool? nullable24 = nullable;
                // maxLength still holds 32 from the previous block. Resetting it here and again
                // before the call keeps that 32 out of this int column's maxLength and scale
                // arguments.
                maxLength = new int?();
                int? nullable25 = maxLength;
                var flag23 = false;
                var flag24 = false;
                nullable = new bool?();
                bool? rowVersion12 = nullable;
                maxLength = new int?();
                int? valueGeneratedOnUpdateSql12 = maxLength;
                maxLength = new int?();
                OperationBuilder<AddColumnOperation> other12 = columnsBuilder13.Column<int>(storeType13, nullable24,
                    nullable25, flag23, null, flag24, null, null, null, rowVersion12, null, null,
                    valueGeneratedOnUpdateSql12, maxLength);
                ColumnsBuilder columnsBuilder14 = table;
                string storeType14 = "TEXT";
                // 1024 characters, again recorded on the operation but not enforced by SQLite; the
                // column is nullable.
                maxLength = 1024;
                OperationBuilder<AddColumnOperation> other13 =
                    columnsBuilder14.Column<string>(storeType14, null, maxLength, false, null, true, null, null, null,
                        null, null, null, null, null);
                ColumnsBuilder columnsBuilder15 = table;
                string storeType15 = "INTEGER";
                nullable = new bool?();
                bool? nullable26 = nullable;
                maxLength = new int?();
                int? nullable27 = maxLength;
                var flag25 = false;
                var flag26 = false;
                nullable = new bool?();
                bool? rowVersion13 = nullable;
                maxLength = new int?();
                int? valueGeneratedOnUpdateSql13 = maxLength;
                maxLength = new int?();
                OperationBuilder<AddColumnOperation> other14 = columnsBuilder15.Column<int>(storeType15, nullable26,
                    nullable27, flag25, null, flag26, null, null, null, rowVersion13, null, null,
                    valueGeneratedOnUpdateSql13, maxLength);
                ColumnsBuilder columnsBuilder16 = table;
                string storeType16 = "TEXT";
                // 262144 is 256 × 1024; the next column repeats the same length and nullability.
                maxLength = 262144;
                OperationBuilder<AddColumnOperation> other15 =
                    columnsBuilder16.Column<string>(storeType16, null, maxLength, false, null, true, null, null, null,
                        null, null, null, null, null);
                ColumnsBuilder columnsBuilder17 = table;
                string storeType17 = "TEXT";
                maxLength = 262144;
                OperationBuilder<AddColumnOperation> other16 =
                    columnsBuilder17.Column<string>(storeType17, null, maxLength, false, null, true, null, null, null,
                        null, null, null, null, null);
                ColumnsBuilder columnsBuilder18 = table;
                string storeType18 = "BLOB";
                // 16777216 is 16 × 1024 × 1024. For a byte[] column the length counts bytes, and
                // the following BLOB column uses the same value and is also nullable.
                maxLength = 16777216;
                OperationBuilder<AddColumnOperation> other17 =
                    columnsBuilder18.Column<byte[]>(storeType18, null, maxLength, false, null, true, null, null, null,
                        null, null, null, null, null);
                ColumnsBuilder columnsBuilder19 = table;
                string storeType19 = "BLOB";
                maxLength = 16777216;
                OperationBuilder<AddColumnOperation> other18 =
                    columnsBuilder19.Column<byte[]>(storeType19, null, maxLength, false, null, true, null, null, null,
                        null, null, null, null, null);
                ColumnsBuilder columnsBuilder20 = table;
                string storeType20 = "INTEGER";
                nullable = new bool?();
                bool? nullable28 = nullable;
                // maxLength still holds 16777216 at this point; the resets here and before the
                // call return it to null before it is passed as this int column's maxLength and
                // scale.
                maxLength = new int?();
                int? nullable29 = maxLength;
                var flag27 = false;
                var flag28 = false;
                nullable = new bool?();
                bool? rowVersion14 = nullable;
                maxLength = new int?();
                int? valueGeneratedOnUpdateSql14 = maxLength;
                maxLength = new int?();
                OperationBuilder<AddColumnOperation> other19 = columnsBuilder20.Column<int>(storeType20, nullable28,
                    nullable29, flag27, null, flag28, null, null, null, rowVersion14, null, null,
                    valueGeneratedOnUpdateSql14, maxLength);
                ColumnsBuilder columnsBuilder21 = table;
                string storeType21 = "INTEGER";
                nullable = new bool?();
                bool? nullable30 = nullable;
                maxLength = new int?();
                int? nullable31 = maxLength;
                var flag29 = false;
                var flag30 = false;
                nullable = new bool?();
                bool? rowVersion15 = nullable;
                maxLength = new int?();
                int? valueGeneratedOnUpdateSql15 = maxLength;
                maxLength = new int?();
                // A second long column, NOT NULL but without the autoincrement annotation given to
                // the first long column.
                OperationBuilder<AddColumnOperation> other20 = columnsBuilder21.Column<long>(storeType21, nullable30,
                    nullable31, flag29, null, flag30, null, null, null, rowVersion15, null, null,
                    valueGeneratedOnUpdateSql15, maxLength);
                // The last column's arguments are prepared here, but its Column<long> call runs
                // inside the return expression. C# evaluates constructor arguments left to right,
                // so this column is still created after every other one.
                ColumnsBuilder arg = table;
                string storeType22 = "INTEGER";
                nullable = new bool?();
                bool? nullable32 = nullable;
                maxLength = new int?();
                int? nullable33 = maxLength;
                var flag31 = false;
                var flag32 = false;
                nullable = new bool?();
                bool? rowVersion16 = nullable;
                maxLength = new int?();
                int? valueGeneratedOnUpdateSql16 = maxLength;
                // This reset leaves maxLength null for the scale argument of the final call.
                maxLength = new int?();
                // The eighteen builders are passed in creation order, and their position in
                // MachineStateRow, not the local names, decides which slot each column occupies.
                // Adding or reordering a Column call therefore means changing both the type
                // argument list and this argument list to match.
                return new MachineStateRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<
                    AddColumnOperation>, OperationBuilder<AddColumnOperation>>(operationBuilder, other, other2, other3,
                    other5, other6, other7, other11, other12, other13, other14,
                    other15,
                    other16, other17, other18, other19, other20, arg.Column<long>(storeType22,
                        nullable32, nullable33, flag31, null, flag32, null, null, null, rowVersion16, null, null,
                        valueGeneratedOnUpdateSql16, maxLength));
            }
        }

        #endregion
    }
}
