/*
 * Builds the PostgreSQL column definitions for two tables of an Entity Framework Core migration,
 * plus the keys of the cache tag table. Each Create method asks a ColumnsBuilder for column
 * operations and packs them, in a fixed order, into a tuple object that the table builder uses as
 * the shape of its columns. AddCacheTagKeys takes a table builder typed with the four-column
 * tuple, so it applies to the table whose columns came from CreateCacheTagColumns.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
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
            /// The first column is a bigint identity, generated by default, so the database fills
            /// it when an insert omits it but still accepts explicit values. The second is a
            /// required bigint, and the last two are nullable strings of up to 16384 characters.
            /// </summary>
            internal BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp> CreateCacheTagColumns(ColumnsBuilder table)
            {
                // Arguments are positional, so reordering them changes which column each tuple
                // property stands for.
                return new BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// The key lambdas select the Id and CacheId properties of the tuple built by
            /// CreateCacheTagColumns.
            /// </summary>
            internal void AddCacheTagKeys(CreateTableBuilder<BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppCacheTags15", x => x.Id);
                // Arguments are name, column, principal table, principal column, schema (null for
                // the default), on-update and on-delete. Deleting an AppCaches15 row deletes its
                // tag rows, and key updates take no action.
                table.ForeignKey(
                    "FK_AppCacheTags15_AppCaches15_CacheId",
                    x => x.CacheId,
                    "AppCaches15",
                    "Id",
                    null,
                    ReferentialAction.NoAction,
                    ReferentialAction.Cascade);
            }

            /// <summary>
            /// Sixteen columns in order: a bigint identity, then a mix of required and nullable
            /// bigint, integer, string and binary columns, ending with two required timestamps with
            /// time zone.
            /// </summary>
            internal OperationBuilderTuple3<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> CreateAppDataColumns(ColumnsBuilder table)
            {
                // PostgreSQL text and bytea carry no length limit, so the 16777216 maxLength on
                // those two columns is kept only as model metadata.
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
