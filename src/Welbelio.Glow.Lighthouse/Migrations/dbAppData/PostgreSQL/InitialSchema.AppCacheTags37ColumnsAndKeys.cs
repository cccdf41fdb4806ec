/*
 * Supplies the column definitions and key constraints that the InitialSchema migration uses when
 * it creates PostgreSQL tables through EF Core's CreateTable builder. Each Build method takes the
 * ColumnsBuilder handed to a CreateTable columns lambda and packs the resulting column operations
 * into a tuple object, whose properties the table's key lambdas then select. AddCacheTagKeys5
 * takes a table builder typed on BuildCacheColumns6's tuple, so those two serve the same table. No
 * state is kept between calls.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds four columns: an identity bigint, a required bigint, and two optional strings
            /// capped at 16384 characters. The IdentityByDefaultColumn annotation lets PostgreSQL
            /// generate the first column's values while still accepting explicitly supplied ones.
            /// </summary>
            internal BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildCacheColumns6(ColumnsBuilder table)
            {
                // The tuple receives the builders in argument order, so reordering them changes
                // which column each tuple property refers to in AddCacheTagKeys5's lambdas.
                return new BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void AddCacheTagKeys5(CreateTableBuilder<BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The primary key is declared on whichever column the tuple exposes as Id.
                table.PrimaryKey("PK_AppCacheTags37", x => x.Id);
                // With the cascade action, deleting a row from AppCaches37 also deletes every row
                // here whose CacheId references it. An insert fails unless CacheId matches an
                // existing AppCaches37 Id.
                table.ForeignKey(
                    name: "FK_AppCacheTags37_AppCaches37_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds sixteen columns. The 16777216 limits on the text and bytea columns are
            /// recorded only as model max lengths, because these PostgreSQL types take no length
            /// modifier.
            /// </summary>
            internal OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildAppDataColumns(ColumnsBuilder table)
            {
                // Only the first column is database-generated. Positions 9 to 13 are the sole
                // nullable numeric columns, and the two trailing timestamp with time zone columns
                // are required.
                return new OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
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
