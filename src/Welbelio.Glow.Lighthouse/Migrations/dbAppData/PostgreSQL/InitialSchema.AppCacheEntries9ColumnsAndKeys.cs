/*
 * Defines, for a PostgreSQL migration, the sixteen column definitions and the key constraints of
 * the AppCacheEntries9 table. BuildColumns31 packs one add-column builder per column into a single
 * tuple object. ConfigureKeys7 takes the table builder typed on that same tuple and declares the
 * primary key on its Id and a foreign key from CacheId to AppCaches9. The tuple type links the
 * two, so a column added or removed must be matched in both the alias and the constructor call.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using EFCoreSecondLevelCacheInterceptor;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using CacheEntryColumns = global::OperationBuilderTuple3<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Each call only describes a column, and no SQL is produced until the migration's
            /// operations run. Column names are not given here, because EF Core's table builder
            /// names each column after the property of the returned object that holds its builder.
            /// </summary>
            internal CacheEntryColumns BuildColumns31(ColumnsBuilder table)
            {
                // Arguments are positional, so their order decides which tuple property, and so
                // which column name, each definition lands on. Swapping two same-typed lines, such
                // as the integer pairs, still compiles but renames the columns. The first column
                // is an identity generated by default, so inserts may still supply it explicitly.
                // The varchar column enforces 16384 characters in its type. Text and bytea carry
                // no length in PostgreSQL, so their maxLength is model metadata only.
                return new CacheEntryColumns(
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

            internal void ConfigureKeys7(CreateTableBuilder<CacheEntryColumns> table)
            {
                // The key selectors read tuple properties, so they stay bound to whichever
                // builders the constructor placed in those positions.
                table.PrimaryKey("PK_AppCacheEntries9", x => x.Id);
                // With cascade, deleting an AppCaches9 row also deletes every entry whose CacheId
                // points to it. AppCaches9, with its Id column, must exist before this constraint
                // is created.
                table.ForeignKey(
                    name: "FK_AppCacheEntries9_AppCaches9_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches9",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
