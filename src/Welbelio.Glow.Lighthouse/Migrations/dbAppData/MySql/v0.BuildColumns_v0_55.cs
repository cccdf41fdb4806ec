using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds the column operations for one table, one builder per column, 30 in all. No
            /// column name is passed to any Column call, so each column is identified only by its
            /// slot in the returned tuple. Every int and bigint column is non-nullable, except the
            /// 26th and 30th, which are nullable bigints. Inserting null into any other numeric
            /// column is rejected by the database.
            /// </summary>
            internal OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_v0_55(ColumnsBuilder table)
            {
                // Argument order fixes the tuple slots, so moving, adding or removing an entry
                // shifts every later column into a different slot. The Guid takes char(36), which
                // is 32 hex digits plus 4 hyphens, under an ASCII collation because those are its
                // only characters. The utf8mb4 text columns may need up to 4 bytes per character.
                // For example, varchar(1024) can take up to 4,096 bytes, and the TEXT column
                // capped at 4,096 characters up to 16,384 bytes, which is within TEXT's
                // 65,535-byte limit. The longblob columns cap at 16,777,216 bytes (2^24, 16 MiB),
                // far below what longblob itself can hold, so that cap comes from the model and
                // not from the column type.
                return new OperationBuilderTuple4<
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(
                        type: "char(36)",
                        nullable: false,
                        collation: "ascii_general_ci"),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 4096,
                        nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<byte[]>(
                        type: "longblob",
                        maxLength: 16777216,
                        nullable: true),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<byte[]>(
                        type: "longblob",
                        maxLength: 16777216,
                        nullable: true),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<string>(
                        type: "varchar(1024)",
                        maxLength: 1024,
                        nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<string>(
                        type: "longtext",
                        maxLength: 262144,
                        nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(
                        type: "longtext",
                        maxLength: 262144,
                        nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(
                        type: "varchar(32)",
                        maxLength: 32,
                        nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(
                        type: "varchar(32)",
                        maxLength: 32,
                        nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(
                        type: "varchar(1024)",
                        maxLength: 1024,
                        nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(
                        type: "varchar(256)",
                        maxLength: 256,
                        nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: true),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: true));
            }
        }
    }
}
