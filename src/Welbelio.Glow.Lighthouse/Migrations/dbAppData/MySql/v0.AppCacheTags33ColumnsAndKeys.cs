using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds the tag table's columns: identity Id, the owning cache's CacheId, and
            /// nullable tag and value text.
            /// </summary>
            internal BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> CreateCacheTagColumns2(ColumnsBuilder table)
            {
                // IdentityColumn makes MySQL fill Id with AUTO_INCREMENT, so inserts leave it
                // unset.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                var cacheId = table.Column<long>(type: "bigint", nullable: false);
                var tag = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                // All four elements share one type, so argument order alone decides which builder
                // lands in which slot.
                return new BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(id, cacheId, tag, value);
            }

            internal void AddCacheTagKeys5(CreateTableBuilder<BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                table.PrimaryKey("PK_AppCacheTags33", x => x.Id);
                // Deleting a row in AppCaches33 also deletes its tag rows. AppCaches33 must
                // already exist when this key is created, so the cache table is created before the
                // tag table.
                table.ForeignKey(
                    name: "FK_AppCacheTags33_AppCaches33_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> CreateCacheColumns2(ColumnsBuilder table)
            {
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                var ownerId = table.Column<long>(type: "bigint", nullable: false);
                var key = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var type = table.Column<int>(type: "int", nullable: false);
                var status = table.Column<int>(type: "int", nullable: false);
                var size = table.Column<long>(type: "bigint", nullable: false);
                var content = table.Column<string>(type: "longtext", maxLength: 16777216, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                // 16777216 is 16 × 1024 × 1024 bytes, or 16 MiB.
                var data = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true);
                // These nullable columns sit beside the non-null ones, so a row can leave them
                // empty while the required fields keep a value.
                var optionalOwnerId = table.Column<long>(type: "bigint", nullable: true);
                var optionalType = table.Column<int>(type: "int", nullable: true);
                var optionalStatus = table.Column<int>(type: "int", nullable: true);
                var optionalSize = table.Column<long>(type: "bigint", nullable: true);
                var optionalReferenceId = table.Column<long>(type: "bigint", nullable: true);
                var flags = table.Column<long>(type: "bigint", nullable: false);
                // datetime(6) keeps microseconds and stores no time zone, so callers must agree on
                // one.
                var createdAt = table.Column<DateTime>(type: "datetime(6)", nullable: false);
                var updatedAt = table.Column<DateTime>(type: "datetime(6)", nullable: false);
                // Every element has the same type, so swapping two arguments still compiles but
                // binds the wrong column. Keep this order in step with the constructor's
                // parameters.
                return new OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    id, ownerId, key, type, status, size, content, data,
                    optionalOwnerId, optionalType, optionalStatus, optionalSize, optionalReferenceId, flags, createdAt, updatedAt);
            }
        }
    }
}
