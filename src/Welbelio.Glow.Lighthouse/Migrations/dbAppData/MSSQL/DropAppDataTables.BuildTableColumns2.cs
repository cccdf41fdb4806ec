/*
 * Defines, for SQL Server, the twenty-four columns of one table as Entity Framework Core
 * AddColumnOperation builders and returns them together in a single positional tuple.
 * BuildTableColumns2 sits in the nested ColumnDefinitions class of the DropAppDataTables
 * migration. It receives the ColumnsBuilder of a table being defined, calls Column<T> on it once
 * per column in a fixed order, and returns the resulting builders. Every column gets an explicit
 * SQL Server store type string, with nullability and length set per column. No column name is
 * passed, so each builder is identified only by its position in the tuple. The method keeps no
 * state of its own, and each call creates a fresh set of operations.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Welbelio.Glow.Lighthouse.AppDataDatabase;

    public partial class DropAppDataTables : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Takes the ColumnsBuilder of the table being defined and returns one
            /// AddColumnOperation builder per column, in creation order. The returned set holds ten
            /// bigint, six string, four int, two bit, one uniqueidentifier and one datetime2
            /// column; ten of the twenty-four are nullable. Nothing here names a column, so the
            /// caller reads them by position. Inserting, removing or swapping a block shifts every
            /// later position. A null table makes the first Column call throw before any operation
            /// is built.
            /// </summary>
            internal global::ColumnBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildTableColumns2(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // Each column works through its own local alias, but all twenty-four aliases refer
                // to the same ColumnsBuilder instance. Every operation is therefore created
                // against one and the same table.
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table1 = table;
                // Column one is a required Guid stored as uniqueidentifier. The store type is
                // given as a string, so the SQL type is fixed here rather than left to the
                // provider's default mapping for Guid.
                string type1 = "uniqueidentifier";
                // The null nullable-typed settings leave unicode, maximum length, fixed length,
                // precision and scale unspecified rather than false or zero. The explicit type
                // string alone then sets the column's shape.
                bool? unicode1 = default(bool?);
                int? maxLength1 = default(int?);
                // rowVersion false keeps this an ordinary column rather than a row-version column.
                bool rowVersion1 = false;
                // nullable false makes the column NOT NULL. No default value or default SQL is
                // passed, so every row must supply a value for it.
                bool nullable1 = false;
                bool? fixedLength1 = default(bool?);
                int? precision1 = default(int?);
                int? scale1 = default(int?);
                // Arguments follow the Column<T> parameter order: type, unicode, maxLength,
                // rowVersion, name, nullable, defaultValue, defaultValueSql, computedColumnSql,
                // fixedLength, comment, collation, precision, scale, stored. The literal nulls
                // therefore leave the name, both defaults, computed SQL, comment, collation and
                // stored flag unset. The same layout repeats in every later call.
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column1 = table1.Column<global::System.Guid>(type1, unicode1, maxLength1, rowVersion1, null, nullable1, null, null, null, fixedLength1, null, null, precision1, scale1, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table2 = table;
                // Column two is a required 64-bit integer (bigint, CLR long), covering
                // -9223372036854775808 to 9223372036854775807.
                string type2 = "bigint";
                bool? unicode2 = default(bool?);
                int? maxLength2 = default(int?);
                bool rowVersion2 = false;
                bool nullable2 = false;
                bool? fixedLength2 = default(bool?);
                int? precision2 = default(int?);
                int? scale2 = default(int?);
                // The generic argument long sets the operation's CLR type and the string sets its
                // store type. If either is changed without the other, the two describe different
                // types.
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column2 = table2.Column<long>(type2, unicode2, maxLength2, rowVersion2, null, nullable2, null, null, null, fixedLength2, null, null, precision2, scale2, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table3 = table;
                // Columns three, four and five are identical required 32-bit int columns, ranging
                // from -2147483648 to 2147483647. They differ only by position in the result.
                string type3 = "int";
                bool? unicode3 = default(bool?);
                int? maxLength3 = default(int?);
                bool rowVersion3 = false;
                bool nullable3 = false;
                bool? fixedLength3 = default(bool?);
                int? precision3 = default(int?);
                int? scale3 = default(int?);
                // Same settings as column three. Only the tuple slot it lands in tells the two
                // apart.
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column3 = table3.Column<int>(type3, unicode3, maxLength3, rowVersion3, null, nullable3, null, null, null, fixedLength3, null, null, precision3, scale3, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table4 = table;
                string type4 = "int";
                bool? unicode4 = default(bool?);
                int? maxLength4 = default(int?);
                bool rowVersion4 = false;
                bool nullable4 = false;
                bool? fixedLength4 = default(bool?);
                int? precision4 = default(int?);
                int? scale4 = default(int?);
                // Fifth column, and the last of the three consecutive int columns.
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column4 = table4.Column<int>(type4, unicode4, maxLength4, rowVersion4, null, nullable4, null, null, null, fixedLength4, null, null, precision4, scale4, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table5 = table;
                string type5 = "int";
                bool? unicode5 = default(bool?);
                int? maxLength5 = default(int?);
                bool rowVersion5 = false;
                bool nullable5 = false;
                bool? fixedLength5 = default(bool?);
                int? precision5 = default(int?);
                int? scale5 = default(int?);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column5 = table5.Column<int>(type5, unicode5, maxLength5, rowVersion5, null, nullable5, null, null, null, fixedLength5, null, null, precision5, scale5, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table6 = table;
                // Column six is a nullable string with store type nvarchar(max), and a maxLength
                // of 4096 is recorded on the operation alongside it. Unlike the numeric blocks,
                // its settings are written as literals in the call: false for rowVersion, true for
                // nullable, and null for unicode, fixed length, precision and scale.
                string type6 = "nvarchar(max)";
                int? maxLength6 = 4096;
                // The sixth argument is the literal true, which is what makes this string column
                // nullable. No separate local carries that flag.
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column6 = table6.Column<string>(type6, null, maxLength6, false, null, true, null, null, null, null, null, null, null, null, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table7 = table;
                // Column seven is a required bigint with the same settings as column two.
                string type7 = "bigint";
                bool? unicode7 = default(bool?);
                int? maxLength7 = default(int?);
                bool rowVersion7 = false;
                bool nullable7 = false;
                bool? fixedLength7 = default(bool?);
                int? precision7 = default(int?);
                int? scale7 = default(int?);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column7 = table7.Column<long>(type7, unicode7, maxLength7, rowVersion7, null, nullable7, null, null, null, fixedLength7, null, null, precision7, scale7, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table8 = table;
                // Columns eight and nine are nullable strings capped at 32 UTF-16 code units. The
                // nvarchar(32) type string and maxLength 32 agree, so a 33-unit value does not fit
                // either.
                string type8 = "nvarchar(32)";
                int? maxLength8 = 32;
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column8 = table8.Column<string>(type8, null, maxLength8, false, null, true, null, null, null, null, null, null, null, null, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table9 = table;
                string type9 = "nvarchar(32)";
                int? maxLength9 = 32;
                // Column nine is built with the same arguments as column eight. Only its tuple
                // position distinguishes it.
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column9 = table9.Column<string>(type9, null, maxLength9, false, null, true, null, null, null, null, null, null, null, null, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table10 = table;
                // Column ten is a nullable string of up to 2048 code units. Its type string and
                // maxLength both say 2048.
                string type10 = "nvarchar(2048)";
                int? maxLength10 = 2048;
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column10 = table10.Column<string>(type10, null, maxLength10, false, null, true, null, null, null, null, null, null, null, null, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table11 = table;
                // Column eleven is another required int, matching columns three to five.
                string type11 = "int";
                bool? unicode11 = default(bool?);
                int? maxLength11 = default(int?);
                bool rowVersion11 = false;
                bool nullable11 = false;
                bool? fixedLength11 = default(bool?);
                int? precision11 = default(int?);
                int? scale11 = default(int?);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column11 = table11.Column<int>(type11, unicode11, maxLength11, rowVersion11, null, nullable11, null, null, null, fixedLength11, null, null, precision11, scale11, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table12 = table;
                // Column twelve is a bigint like column two but nullable.
                string type12 = "bigint";
                bool? unicode12 = default(bool?);
                int? maxLength12 = default(int?);
                bool rowVersion12 = false;
                // Nullability comes only from this flag. The call below still uses Column<long>
                // rather than long?, so the CLR type alone does not make the column nullable.
                bool nullable12 = true;
                bool? fixedLength12 = default(bool?);
                int? precision12 = default(int?);
                int? scale12 = default(int?);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column12 = table12.Column<long>(type12, unicode12, maxLength12, rowVersion12, null, nullable12, null, null, null, fixedLength12, null, null, precision12, scale12, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table13 = table;
                // Column thirteen repeats column twelve: a nullable bigint.
                string type13 = "bigint";
                bool? unicode13 = default(bool?);
                int? maxLength13 = default(int?);
                bool rowVersion13 = false;
                bool nullable13 = true;
                bool? fixedLength13 = default(bool?);
                int? precision13 = default(int?);
                int? scale13 = default(int?);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column13 = table13.Column<long>(type13, unicode13, maxLength13, rowVersion13, null, nullable13, null, null, null, fixedLength13, null, null, precision13, scale13, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table14 = table;
                // Column fourteen is a nullable nvarchar(max) with maxLength left null. Unlike
                // column six, it records no length limit on the operation.
                string type14 = "nvarchar(max)";
                bool? unicode14 = default(bool?);
                int? maxLength14 = default(int?);
                bool rowVersion14 = false;
                // nullable true here, because string columns in this table all allow null while
                // most numeric columns do not.
                bool nullable14 = true;
                bool? fixedLength14 = default(bool?);
                int? precision14 = default(int?);
                int? scale14 = default(int?);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column14 = table14.Column<string>(type14, unicode14, maxLength14, rowVersion14, null, nullable14, null, null, null, fixedLength14, null, null, precision14, scale14, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table15 = table;
                // Columns fifteen and sixteen are required bit columns mapped to bool. A bit holds
                // 0 or 1, and because nullable is false, neither can be left empty.
                string type15 = "bit";
                bool? unicode15 = default(bool?);
                int? maxLength15 = default(int?);
                bool rowVersion15 = false;
                bool nullable15 = false;
                bool? fixedLength15 = default(bool?);
                int? precision15 = default(int?);
                int? scale15 = default(int?);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column15 = table15.Column<bool>(type15, unicode15, maxLength15, rowVersion15, null, nullable15, null, null, null, fixedLength15, null, null, precision15, scale15, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table16 = table;
                string type16 = "bit";
                bool? unicode16 = default(bool?);
                int? maxLength16 = default(int?);
                bool rowVersion16 = false;
                bool nullable16 = false;
                bool? fixedLength16 = default(bool?);
                int? precision16 = default(int?);
                int? scale16 = default(int?);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column16 = table16.Column<bool>(type16, unicode16, maxLength16, rowVersion16, null, nullable16, null, null, null, fixedLength16, null, null, precision16, scale16, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table17 = table;
                // Column seventeen is a required bigint.
                string type17 = "bigint";
                bool? unicode17 = default(bool?);
                int? maxLength17 = default(int?);
                bool rowVersion17 = false;
                bool nullable17 = false;
                bool? fixedLength17 = default(bool?);
                int? precision17 = default(int?);
                int? scale17 = default(int?);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column17 = table17.Column<long>(type17, unicode17, maxLength17, rowVersion17, null, nullable17, null, null, null, fixedLength17, null, null, precision17, scale17, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table18 = table;
                // Column eighteen is a nullable string of at most 256 code units, with type string
                // and maxLength agreeing at 256.
                string type18 = "nvarchar(256)";
                int? maxLength18 = 256;
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column18 = table18.Column<string>(type18, null, maxLength18, false, null, true, null, null, null, null, null, null, null, null, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table19 = table;
                // Columns nineteen to twenty-three are all bigint. Only column twenty is nullable,
                // so when one of these blocks is edited, its nullable flag has to stay matched to
                // its position.
                string type19 = "bigint";
                bool? unicode19 = default(bool?);
                int? maxLength19 = default(int?);
                bool rowVersion19 = false;
                bool nullable19 = false;
                bool? fixedLength19 = default(bool?);
                int? precision19 = default(int?);
                int? scale19 = default(int?);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column19 = table19.Column<long>(type19, unicode19, maxLength19, rowVersion19, null, nullable19, null, null, null, fixedLength19, null, null, precision19, scale19, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table20 = table;
                string type20 = "bigint";
                bool? unicode20 = default(bool?);
                int? maxLength20 = default(int?);
                bool rowVersion20 = false;
                // Column twenty is the only nullable member of this run of bigint columns.
                bool nullable20 = true;
                bool? fixedLength20 = default(bool?);
                int? precision20 = default(int?);
                int? scale20 = default(int?);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column20 = table20.Column<long>(type20, unicode20, maxLength20, rowVersion20, null, nullable20, null, null, null, fixedLength20, null, null, precision20, scale20, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table21 = table;
                // Columns twenty-one, twenty-two and twenty-three are required bigints identical
                // to column nineteen.
                string type21 = "bigint";
                bool? unicode21 = default(bool?);
                int? maxLength21 = default(int?);
                bool rowVersion21 = false;
                bool nullable21 = false;
                bool? fixedLength21 = default(bool?);
                int? precision21 = default(int?);
                int? scale21 = default(int?);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column21 = table21.Column<long>(type21, unicode21, maxLength21, rowVersion21, null, nullable21, null, null, null, fixedLength21, null, null, precision21, scale21, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table22 = table;
                string type22 = "bigint";
                bool? unicode22 = default(bool?);
                int? maxLength22 = default(int?);
                bool rowVersion22 = false;
                bool nullable22 = false;
                bool? fixedLength22 = default(bool?);
                int? precision22 = default(int?);
                int? scale22 = default(int?);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column22 = table22.Column<long>(type22, unicode22, maxLength22, rowVersion22, null, nullable22, null, null, null, fixedLength22, null, null, precision22, scale22, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table23 = table;
                string type23 = "bigint";
                bool? unicode23 = default(bool?);
                int? maxLength23 = default(int?);
                bool rowVersion23 = false;
                bool nullable23 = false;
                bool? fixedLength23 = default(bool?);
                int? precision23 = default(int?);
                int? scale23 = default(int?);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation> column23 = table23.Column<long>(type23, unicode23, maxLength23, rowVersion23, null, nullable23, null, null, null, fixedLength23, null, null, precision23, scale23, null);
                global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table24 = table;
                // Column twenty-four is a nullable datetime2 mapped to DateTime. With precision
                // left null, no fractional-second precision is set here.
                string type24 = "datetime2";
                bool? unicode24 = default(bool?);
                int? maxLength24 = default(int?);
                bool rowVersion24 = false;
                // nullable true lets rows leave this date and time empty, one of only four
                // nullable non-string columns, with twelve, thirteen and twenty.
                bool nullable24 = true;
                bool? fixedLength24 = default(bool?);
                int? precision24 = default(int?);
                int? scale24 = default(int?);
                // The last builder is created inside the constructor's argument list rather than
                // in a local. C# evaluates arguments left to right, so it is still created after
                // column twenty-three, and creation order matches tuple order. ColumnBuilderTuple2
                // receives the builders positionally, so the argument list must keep the same
                // order as the blocks above and as many builders as the type arguments declare.
                return new global::ColumnBuilderTuple2<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(column1, column2, column3, column4, column5, column6, column7, column8, column9, column10, column11, column12, column13, column14, column15, column16, column17, column18, column19, column20, column21, column22, column23, table24.Column<global::System.DateTime>(type24, unicode24, maxLength24, rowVersion24, null, nullable24, null, null, null, fixedLength24, null, null, precision24, scale24, null));
            }
        }
    }
}
