/*
 * Sets up parts of an EF Core migration for SQL Server cache tables. One method builds four column
 * definitions. Two other methods add a primary key and a cascading foreign key to AppCaches41, one
 * for the entries table and one for the tags table.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Metadata;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

public partial class DropAppDataTables : Migration
{
	#region Private Methods

	private sealed partial class ColumnDefinitions
	{
		internal void BuildEntriesTable3(CreateTableBuilder<OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
		{
			// Constraint names are fixed strings, so any later migration that drops or renames
			// these keys must use exactly these names.
			table.PrimaryKey("PK_AppCacheEntries41", x => x.Id);
			// With Cascade, deleting a row in AppCaches41 also deletes every AppCacheEntries41 row
			// whose CacheId matches its Id.
			table.ForeignKey(
				name: "FK_AppCacheEntries41_AppCaches41_CacheId",
				column: x => x.CacheId,
				principalTable: "AppCaches41",
				principalColumn: "Id",
				onDelete: ReferentialAction.Cascade);
		}

		internal BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineCacheColumns7(ColumnsBuilder table)
		{
			// The first column is a SQL Server identity with seed 1 and increment 1, so the first
			// inserted row gets 1. The two string columns are the only nullable ones.
			return new BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
				table.Column<long>(type: "bigint", nullable: false)
					.Annotation("SqlServer:Identity", "1, 1"),
				table.Column<long>(type: "bigint", nullable: false),
				table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
				table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
		}

		internal void BuildTagsTable3(CreateTableBuilder<BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
		{
			table.PrimaryKey("PK_AppCacheTags41", x => x.Id);
			// With Cascade, deleting a cache row also deletes its tag rows.
			table.ForeignKey(
				name: "FK_AppCacheTags41_AppCaches41_CacheId",
				column: x => x.CacheId,
				principalTable: "AppCaches41",
				principalColumn: "Id",
				onDelete: ReferentialAction.Cascade);
		}
	}

	#endregion
}
