using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal OperationBuilderTuple4<
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> DefineColumns(ColumnsBuilder table)
            {
                return new OperationBuilderTuple4<
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    table.Column<System.Guid>(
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
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 4096,
                        nullable: true),
                    table.Column<byte[]>(
                        type: "BLOB",
                        maxLength: 16777216,
                        nullable: true),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<byte[]>(
                        type: "BLOB",
                        maxLength: 16777216,
                        nullable: true),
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
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 1024,
                        nullable: true),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 262144,
                        nullable: true),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 262144,
                        nullable: true),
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
                        maxLength: 1024,
                        nullable: true),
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
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: true));
            }
        }
    }
}
