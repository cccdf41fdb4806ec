using global::Microsoft.EntityFrameworkCore.Migrations.Operations;
using global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds the eighteen column definitions of one table and returns their builders in
            /// declaration order. Every column except the text and binary ones is declared
            /// non-nullable.
            /// </summary>
            internal global::MachineStateRow<
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns72(ColumnsBuilder table)
            {
                // The IdentityColumn strategy makes MySQL declare this column AUTO_INCREMENT, so
                // the database assigns its value on insert.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.MySqlValueGenerationStrategy.IdentityColumn);
                // The Guid is stored as its 36-character hyphenated text form. The
                // ascii_general_ci collation keeps it at one byte per character and makes
                // comparisons case-insensitive.
                var guid = table.Column<global::System.Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci");
                var int1 = table.Column<int>(type: "int", nullable: false);
                var int2 = table.Column<int>(type: "int", nullable: false);
                // tinyint(1) is the MySQL mapping for bool, holding 0 or 1.
                var flag = table.Column<bool>(type: "tinyint(1)", nullable: false);
                var int3 = table.Column<int>(type: "int", nullable: false);
                var int4 = table.Column<int>(type: "int", nullable: false);
                // With utf8mb4, each of the 32 characters can take up to four bytes.
                var shortText = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var int5 = table.Column<int>(type: "int", nullable: false);
                var mediumText = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var int6 = table.Column<int>(type: "int", nullable: false);
                var longText1 = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var longText2 = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                // 16777216 is 2^24 bytes, which is 16 MiB.
                var blob1 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true);
                var blob2 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true);
                var int7 = table.Column<int>(type: "int", nullable: false);
                var long1 = table.Column<long>(type: "bigint", nullable: false);
                var long2 = table.Column<long>(type: "bigint", nullable: false);

                // The arguments follow the declaration order above. Reordering them changes which
                // column builder sits at each position of the returned row.
                return new global::MachineStateRow<
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    id, guid, int1, int2, flag, int3, int4, shortText, int5, mediumText, int6, longText1, longText2, blob1, blob2, int7, long1, long2);
            }
        }
    }
}
