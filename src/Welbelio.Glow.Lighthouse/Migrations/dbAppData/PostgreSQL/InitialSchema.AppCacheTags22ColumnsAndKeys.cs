/*
 * Supplies column and key definitions for two tables in the PostgreSQL initial schema:
 * AppCacheTags22 and AppCaches22. Each builder method declares its columns on the ColumnsBuilder
 * it is given and returns the resulting column builders bundled in one object, in declaration
 * order. AddCacheTagConstraints takes the CreateTableBuilder typed over the four AppCacheTags22
 * columns. It adds that table's primary key and a cascading foreign key into AppCaches22,
 * selecting columns through the bundle's Id and CacheId members.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Declares the four AppCacheTags22 columns (Id, CacheId, TagId, ValueId) and returns
            /// their builders in that order, so the result can type the CreateTableBuilder that
            /// AddCacheTagConstraints expects.
            /// </summary>
            internal BuilderTuple4<
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>
                > BuildCacheColumns3(ColumnsBuilder table)
            {
                # region AppCacheTags22
                // With identity by default, PostgreSQL fills Id from its own sequence when an
                // insert omits it, but an explicitly supplied value is still accepted.
                var Id_1 = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                // Non-null, so every tag row must name a cache; it is a bigint to match the
                // AppCaches22.Id column it references.
                var CacheId_1 = table.Column<long>(type: "bigint", nullable: false);
                // Stored as strings of at most 16384 characters; PostgreSQL rejects longer values
                // with an error, and null is allowed.
                var TagId_1 = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                var ValueId_1 = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                # endregion

                return new BuilderTuple4<
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>
                    >(Id_1, CacheId_1, TagId_1, ValueId_1);
            }

            /// <summary>
            /// Must receive the builder created from BuildCacheColumns3's column types, since the
            /// key lambdas select the Id and CacheId members of that column object.
            /// </summary>
            internal void AddCacheTagConstraints(CreateTableBuilder<BuilderTuple4<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                # region AppCacheTags22
                table.PrimaryKey("PK_AppCacheTags22", x => x.Id);

                // Cascade means deleting an AppCaches22 row also deletes every tag row whose
                // CacheId holds its Id. AppCaches22 and its Id key must already exist when this
                // constraint is created, so that table has to be created first in the migration.
                table.ForeignKey(
                    name: "FK_AppCacheTags22_AppCaches22_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches22",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                #endregion
            }

            /// <summary>
            /// Declares the sixteen AppCaches22 columns and returns their builders together, in
            /// declaration order.
            /// </summary>
            internal OperationBuilderTuple3<
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>
                > BuildCacheTagColumns(ColumnsBuilder table)
            {
                # region AppCaches22
                // Same identity strategy as the tag table's Id; this column is the principal key
                // that FK_AppCacheTags22_AppCaches22_CacheId points at.
                var Id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
                var TagSet = table.Column<long>(type: "bigint", nullable: false);
                var CacheKey = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true);
                var StatusCode = table.Column<int>(type: "integer", nullable: false);
                var EntitySize = table.Column<int>(type: "integer", nullable: false);
                var FileId = table.Column<long>(type: "bigint", nullable: false);
                // The type is given explicitly as text, which PostgreSQL does not length-limit, so
                // the 16777216 maxLength is not enforced by the database; the same holds for bytea
                // on Entity.
                var Response = table.Column<string>(type: "text", maxLength: 16777216, nullable: true);
                var Entity = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true);
                // This column and the four after it are nullable, so a row may store null for any
                // of them.
                var ExpiresTicks = table.Column<long>(type: "bigint", nullable: true);
                var MaxAge = table.Column<int>(type: "integer", nullable: true);
                var SMaxAge = table.Column<int>(type: "integer", nullable: true);
                var RequestTicks = table.Column<long>(type: "bigint", nullable: true);
                var ResponseTicks = table.Column<long>(type: "bigint", nullable: true);
                var TagSeq = table.Column<long>(type: "bigint", nullable: false);
                // Both dates are required and stored as timestamp with time zone, which PostgreSQL
                // keeps as absolute instants rather than local times.
                var CachedDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false);
                var CacheExpirationDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false);
                # endregion

                // The sixteen builders are passed in the same order they were declared above.
                return new OperationBuilderTuple3<
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>,
                    OperationBuilder<AddColumnOperation>
                    >(Id, TagSet, CacheKey, StatusCode, EntitySize, FileId, Response, Entity, ExpiresTicks, MaxAge, SMaxAge, RequestTicks, ResponseTicks, TagSeq, CachedDate, CacheExpirationDate);
            }
        }
    }
}
