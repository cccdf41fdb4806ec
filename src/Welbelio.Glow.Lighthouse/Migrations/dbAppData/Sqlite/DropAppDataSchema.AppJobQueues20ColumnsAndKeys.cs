/*
 * Supplies the EF Core column and primary-key definitions for one SQLite table, as helpers nested
 * inside the DropAppDataSchema migration. BuildColumns11 and BuildColumnSet each turn a
 * ColumnsBuilder into a ten-element ColumnBuilderTuple describing the same columns. AddPrimaryKey2
 * works on a CreateTableBuilder typed by that same tuple, so a column set from either builder fits
 * its key step. Because no column is given a name, the tuple's member names supply the column
 * names.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Reuses three locals for the column arguments. The one named nullable fills the
            /// unicode and fixedLength slots, not nullability, and maxLength fills the maxLength
            /// and precision slots. Arguments follow ColumnsBuilder.Column's positional order,
            /// where the sixth says whether the column accepts NULL.
            /// </summary>
            internal ColumnBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns11(ColumnsBuilder table)
            {
                string type = "INTEGER";
                bool? nullable = null;
                int? maxLength = null;

                // A 64-bit INTEGER that is NOT NULL (sixth argument false). It is annotated so the
                // SQLite provider can emit AUTOINCREMENT for it.
                OperationBuilder<AddColumnOperation> cr0 = table.Column<long>(type, nullable, maxLength, false, null, false, null, null, null, nullable, null, null, maxLength, null, null).Annotation("Sqlite:Autoincrement", true);
                // For the next three TEXT columns only maxLength changes, since they pass literals
                // for type and unicode.
                maxLength = 1024;
                // A nullable TEXT column limited to 1024 characters. cr2 is defined the same way.
                OperationBuilder<AddColumnOperation> cr1 = table.Column<string>(@"TEXT", null, maxLength, false, null, true);
                maxLength = 1024;
                OperationBuilder<AddColumnOperation> cr2 = table.Column<string>(@"TEXT", null, maxLength, false, null, true);
                maxLength = 4096;
                // Also nullable TEXT, but with a 4096-character limit.
                OperationBuilder<AddColumnOperation> cr3 = table.Column<string>(@"TEXT", null, maxLength, false, null, true);
                // Resetting the locals here matters: without maxLength = null, cr4 would inherit
                // the 4096 limit set for cr3.
                type = "INTEGER";
                nullable = null;
                maxLength = null;
                // A nullable 64-bit integer with no length or precision.
                OperationBuilder<AddColumnOperation> cr4 = table.Column<long>(type, nullable, maxLength, false, null, true, null, null, null, nullable, null, null, maxLength, null, null);
                type = "TEXT";
                nullable = null;
                maxLength = null;
                // Nullable TEXT with no length limit; cr6 below is identical.
                OperationBuilder<AddColumnOperation> cr5 = table.Column<string>(type, nullable, maxLength, false, null, true, null, null, null, nullable, null, null, maxLength, null, null);
                type = "TEXT";
                nullable = null;
                maxLength = null;
                OperationBuilder<AddColumnOperation> cr6 = table.Column<string>(type, nullable, maxLength, false, null, true, null, null, null, nullable, null, null, maxLength, null, null);
                type = "INTEGER";
                nullable = null;
                maxLength = null;
                // A NOT NULL 32-bit integer stored as INTEGER.
                OperationBuilder<AddColumnOperation> cr7 = table.Column<int>(type, nullable, maxLength, false, null, false, null, null, null, nullable, null, null, maxLength, null, null);
                type = "INTEGER";
                nullable = null;
                maxLength = null;
                // A NOT NULL bool stored as INTEGER, holding 0 or 1 under the SQLite provider.
                OperationBuilder<AddColumnOperation> cr8 = table.Column<bool>(type, nullable, maxLength, false, null, false, null, null, null, nullable, null, null, maxLength, null, null);

                // The tenth element is built inline as another NOT NULL bool column like cr8. The
                // order of these arguments fixes each column's position in the tuple.
                return new ColumnBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(cr0, cr1, cr2, cr3, cr4, cr5, cr6, cr7, cr8, table.Column<bool>(@"INTEGER", null, null, false, null, false, null, null, null, null, null, null, null, null, null));
            }

            /// <summary>
            /// Takes a CreateTableBuilder typed by the same ten-element tuple that both column
            /// builders return, so the key can be added after either column set.
            /// </summary>
            internal void AddPrimaryKey2(CreateTableBuilder<ColumnBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // Picks the key column through the tuple's Id member and names the constraint
                // PK_AppJobQueues20.
                table.PrimaryKey("PK_AppJobQueues20", x => x.Id);
            }

            /// <summary>
            /// Produces the same ten columns as BuildColumns11, in the same order and with the same
            /// types, lengths and nullability. It uses literals in place of reassigned locals.
            /// </summary>
            internal ColumnBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumnSet(ColumnsBuilder table)
            {
                string type = "INTEGER";
                bool? nullable = null;
                int? maxLength = null;

                // The same auto-incrementing NOT NULL 64-bit column as cr0 in BuildColumns11.
                OperationBuilder<AddColumnOperation> id = table.Column<long>(type, nullable, maxLength, false, null, false, null, null, null, nullable, null, null, maxLength, null, null).Annotation("Sqlite:Autoincrement", true);
                OperationBuilder<AddColumnOperation> firstText = table.Column<string>(@"TEXT", null, 1024, false, null, true);
                OperationBuilder<AddColumnOperation> secondText = table.Column<string>(@"TEXT", null, 1024, false, null, true);
                // Unlike the two 1024-character columns above it, this TEXT column allows 4096
                // characters.
                OperationBuilder<AddColumnOperation> longText = table.Column<string>(@"TEXT", null, 4096, false, null, true);
                // nullable and maxLength are still null here. They only fill the unicode,
                // fixedLength, maxLength and precision slots, so these columns get no length
                // limit.
                OperationBuilder<AddColumnOperation> optionalNumber = table.Column<long>("INTEGER", nullable, maxLength, false, null, true, null, null, null, nullable, null, null, maxLength, null, null);
                OperationBuilder<AddColumnOperation> firstOptionalText = table.Column<string>("TEXT", nullable, maxLength, false, null, true, null, null, null, nullable, null, null, maxLength, null, null);
                OperationBuilder<AddColumnOperation> secondOptionalText = table.Column<string>("TEXT", nullable, maxLength, false, null, true, null, null, null, nullable, null, null, maxLength, null, null);
                // Only counter and firstFlag pass false as the sixth argument, making them NOT
                // NULL like the tenth column below.
                OperationBuilder<AddColumnOperation> counter = table.Column<int>("INTEGER", nullable, maxLength, false, null, false, null, null, null, nullable, null, null, maxLength, null, null);
                OperationBuilder<AddColumnOperation> firstFlag = table.Column<bool>("INTEGER", nullable, maxLength, false, null, false, null, null, null, nullable, null, null, maxLength, null, null);

                // The tenth column is again an inline NOT NULL bool, matching BuildColumns11
                // position for position.
                return new ColumnBuilderTuple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(id, firstText, secondText, longText, optionalNumber, firstOptionalText, secondOptionalText, counter, firstFlag, table.Column<bool>(@"INTEGER", null, null, false, null, false, null, null, null, null, null, null, null, null, null));
            }
        }
    }
}
