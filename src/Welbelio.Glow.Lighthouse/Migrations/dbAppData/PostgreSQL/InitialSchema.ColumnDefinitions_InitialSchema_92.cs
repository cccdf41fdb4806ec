/*
 * Defines the column set of one PostgreSQL table for the InitialSchema migration. The code is a
 * static delegate with the shape that EF Core's CreateTable expects for its columns argument. When
 * given a ColumnsBuilder, it returns an anonymous object. Each property name of that object
 * becomes a column name, and each Column call fixes the store type, the length limit and whether
 * the column allows null.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <summary>
        /// Every Id-prefixed column is NOT NULL except IdPluginExtension and
        /// IdPlatformExtensionVersion, which are nullable bigint. All string and byte-array columns
        /// allow null. Each varchar's maxLength equals the length in its store type, so the model
        /// and the database agree on limits such as 4096, 262144 and 32. The two bytea columns have
        /// no length in their store type, so their maxLength of 16777216 (16 × 1024 × 1024, which
        /// is 16 MiB) is recorded only as model metadata.
        /// </summary>
        static Func<ColumnsBuilder, object> ColumnDefinitions_InitialSchema_92 =
        (table) => new
        {
            Id = table.Column<Guid>(type: "uuid", nullable: false),
            IdAppModel = table.Column<long>(type: "bigint", nullable: false),
            IdOwner = table.Column<int>(type: "integer", nullable: false),
            IdCertificate = table.Column<int>(type: "integer", nullable: false),
            IdDomain = table.Column<int>(type: "integer", nullable: false),
            IdRecipe = table.Column<int>(type: "integer", nullable: false),
            IdResource = table.Column<long>(type: "bigint", nullable: false),
            Data = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
            RawData = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
            IdInfoTableUser = table.Column<int>(type: "integer", nullable: false),
            RawData2 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
            IdPlatformExtension = table.Column<long>(type: "bigint", nullable: false),
            IdDomainAlt = table.Column<int>(type: "integer", nullable: false),
            IdRecipeAlt = table.Column<int>(type: "integer", nullable: false),
            IdRecipeAlt1 = table.Column<int>(type: "integer", nullable: false),
            IdRecipeAlt1_1 = table.Column<int>(type: "integer", nullable: false),
            Service_ErrorLog_tmp = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
            IdTable = table.Column<int>(type: "integer", nullable: false),
            Data_tmp = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
            RawData_tmp = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
            Scheme = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
            From_Scheme = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
            Finger_Print = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
            Data_log = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
            IdLabel = table.Column<long>(type: "bigint", nullable: false),
            IdPluginExtension = table.Column<long>(type: "bigint", nullable: true),
            IdString = table.Column<long>(type: "bigint", nullable: false),
            IdAppModelSkeleton = table.Column<long>(type: "bigint", nullable: false),
            IdAppModelBehaviour = table.Column<long>(type: "bigint", nullable: false),
            IdPlatformExtensionVersion = table.Column<long>(type: "bigint", nullable: true),
        };
    }
}
