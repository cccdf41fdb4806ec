/*
 * Supplies the column and key definitions for two PostgreSQL tables in the initial schema
 * migration. The build methods take the table builder and add a primary key on Id and a foreign
 * key from CacheId to AppCaches47. One method builds four column operations: an identity bigint
 * key, a required bigint and two optional strings.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildCacheEntriesTable9(
                CreateTableBuilder<OperationBuilderTuple3<
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                    ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                // The lambda picks the Id column out of the column tuple the table was created
                // with, so the tuple must expose an Id member.
                table.PrimaryKey("PK_AppCacheEntries47", x => x.Id);
                // Cascade means deleting a row in AppCaches47 also deletes every row here whose
                // CacheId points to it.
                table.ForeignKey(
                    name: "FK_AppCacheEntries47_AppCaches47_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> DefineCacheEntryColumns7(ColumnsBuilder table)
            {
                // The first bigint uses PostgreSQL identity by default, so the database fills it
                // in unless an insert gives a value. The other bigint must always be set, and both
                // strings may be null but hold at most 16384 characters.
                return new BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void BuildCacheTagsTable8(
                CreateTableBuilder<BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                table.PrimaryKey("PK_AppCacheTags47", x => x.Id);
                // This uses the same cascade rule on CacheId, so removing a cache also removes its
                // tag rows.
                table.ForeignKey(
                    name: "FK_AppCacheTags47_AppCaches47_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
