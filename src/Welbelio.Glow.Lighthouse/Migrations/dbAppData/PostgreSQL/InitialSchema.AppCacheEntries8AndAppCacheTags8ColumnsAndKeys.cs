/*
 * Supplies pieces for the initial PostgreSQL schema's CreateTable calls: one method builds a
 * four-column set, and two others give AppCacheEntries8 and AppCacheTags8 a primary key plus a
 * cascading foreign key to AppCaches8. The constraint methods read the Id and CacheId members of
 * the column tuple, so those members must exist on each tuple type used.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
    private sealed partial class ColumnDefinitions
    {
    /// <summary>
    /// The foreign key needs AppCaches8 to exist already when this constraint is created, so that
    /// table must be built earlier in the migration.
    /// </summary>
    internal void BuildCacheEntriesTable10(CreateTableBuilder<OperationBuilderTuple3<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
    {
    table.PrimaryKey("PK_AppCacheEntries8", x => x.Id);
    // Cascade means deleting an AppCaches8 row also deletes its entries.
    table.ForeignKey(principalTable: "AppCaches8", principalColumn: "Id", column: x => x.CacheId, name: "FK_AppCacheEntries8_AppCaches8_CacheId", onDelete: ReferentialAction.Cascade);
    }

    /// <summary>
    /// Columns are passed by position, so the tuple's order decides which builder becomes which
    /// member.
    /// </summary>
    internal BuilderTuple4<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineEntryColumns5(ColumnsBuilder table)
    => new BuilderTuple4<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
        table.Column<long>(type: "bigint", nullable: false)
            .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
        table.Column<long>(type: "bigint", nullable: false),
        table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
        table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));

    internal void BuildCacheTagsTable9(CreateTableBuilder<BuilderTuple4<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
    {
    table.PrimaryKey("PK_AppCacheTags8", x => x.Id);
    // Removing an AppCaches8 row likewise removes its tags.
    table.ForeignKey(principalTable: "AppCaches8", principalColumn: "Id", column: x => x.CacheId, name: "FK_AppCacheTags8_AppCaches8_CacheId", onDelete: ReferentialAction.Cascade);
    }
    }
    }
}
