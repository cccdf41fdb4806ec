/*
 * Declares the column shapes and key constraints that the initial PostgreSQL migration uses for
 * two tables: a four-column table keyed to AppCaches24 and a wider sixteen-column table. Each
 * Create method receives the ColumnsBuilder of a CreateTable call and returns a tuple of column
 * builders. That tuple type becomes the table's column object, which ConfigureCacheTagKeys then
 * reads through x.Id and x.CacheId. The tag columns must therefore exist before the key
 * configuration can refer to them.
 */
using System;
using System.Text.Json;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns four columns: an identity bigint, a required bigint and two optional
            /// strings. The tuple's Id and CacheId members are what the key configuration below
            /// binds to.
            /// </summary>
            internal BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp> CreateCacheTagColumns2(ColumnsBuilder table)
            {
                // IdentityByDefaultColumn lets PostgreSQL generate the first column when an insert
                // omits it, while still accepting an explicit value. The two varchar columns are
                // capped at 16384 characters by the column type itself.
                return new BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Expects the builder produced from CreateCacheTagColumns2's tuple, since its lambdas
            /// select members of that tuple type.
            /// </summary>
            internal void ConfigureCacheTagKeys(CreateTableBuilder<BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppCacheTags24", x => x.Id);
                // Cascade delete means removing a row from AppCaches24 also removes every row here
                // whose CacheId matches that row's Id.
                table.ForeignKey(
                    name: "FK_AppCacheTags24_AppCaches24_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches24",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds sixteen columns, mixing required and nullable integers, bigints, strings, a
            /// bytea and two timestamps.
            /// </summary>
            internal OperationBuilderTuple3<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> CreateCacheColumns2(ColumnsBuilder table)
            {
                // Unlike varchar, the "text" and "bytea" store types carry no length limit in
                // PostgreSQL. The 16777216 maxLength here is model metadata only and is not
                // enforced by the column.
                return new OperationBuilderTuple3<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<int>(type: "integer", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "text", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<int>(type: "integer", nullable: true),
                    table.Column<int>(type: "integer", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    table.Column<DateTime>(type: "timestamp with time zone", nullable: false));
            }
        }
    }
}
