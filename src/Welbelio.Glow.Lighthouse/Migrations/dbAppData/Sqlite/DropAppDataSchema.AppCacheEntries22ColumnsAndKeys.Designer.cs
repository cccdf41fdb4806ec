#pragma warning disable

using System;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using CacheEntryColumns = global::OperationBuilderTuple3<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    public partial class DropAppDataSchema : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal CacheEntryColumns AddCacheColumns(ColumnsBuilder table)
            {
                return new CacheEntryColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<DateTime>(type: "TEXT", nullable: false),
                    table.Column<DateTime>(type: "TEXT", nullable: false));
            }

            internal void ConfigureEntriesTable_4_Designer(CreateTableBuilder<CacheEntryColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntries22", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppCacheEntries22_AppCaches22_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches22",
                    principalColumn: "Id",
                    onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade,
                    onUpdate: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.NoAction);
            }
        }
    }
}

#pragma warning restore
