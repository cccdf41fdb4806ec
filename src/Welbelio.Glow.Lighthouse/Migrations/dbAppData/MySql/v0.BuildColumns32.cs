#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumn = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The 18 builders are passed positionally in declaration order, so reordering the
            /// variables or the arguments changes which column fills which slot.
            /// </summary>
            internal MachineStateRow<AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn> BuildColumns32(ColumnsBuilder table)
            {
                // The IdentityColumn strategy makes MySQL fill this key with AUTO_INCREMENT, so
                // the database assigns it on insert.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                // 36 characters fit a GUID in hyphenated text form: 32 hex digits plus 4 hyphens.
                // The ASCII collation stores one byte per character and compares
                // case-insensitively.
                var guid = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci");
                var int1 = table.Column<int>(type: "int", nullable: false);
                var int2 = table.Column<int>(type: "int", nullable: false);
                var flag = table.Column<bool>(type: "tinyint(1)", nullable: false);
                var int3 = table.Column<int>(type: "int", nullable: false);
                var int4 = table.Column<int>(type: "int", nullable: false);
                // Under utf8mb4 the 32 counts characters, each up to 4 bytes, so up to 128 bytes.
                var shortText = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var int5 = table.Column<int>(type: "int", nullable: false);
                var text1 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var int6 = table.Column<int>(type: "int", nullable: false);
                var text2 = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var text3 = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                // 16777216 bytes is 16 × 1024 × 1024, or 16 MiB.
                var blob1 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true);
                var blob2 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true);
                var int7 = table.Column<int>(type: "int", nullable: false);
                var long1 = table.Column<long>(type: "bigint", nullable: false);
                var long2 = table.Column<long>(type: "bigint", nullable: false);

                return new MachineStateRow<AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn>(
                    id, guid, int1, int2, flag, int3, int4, shortText, int5, text1, int6, text2, text3, blob1, blob2, int7, long1, long2);
            }
        }
    }
}
