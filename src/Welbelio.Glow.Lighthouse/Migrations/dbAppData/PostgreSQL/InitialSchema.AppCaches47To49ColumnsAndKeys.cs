/*
 * Builds the column layout and primary keys for the AppCaches47 to AppCaches49 tables of a
 * PostgreSQL migration. The column methods delegate to one shared helper that returns seven column
 * builders as a tuple, and the primary key methods take the table builder typed by that tuple and
 * key it on its Id member.
 */
#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
	{
	using System;

	using Microsoft.EntityFrameworkCore.Migrations;
	using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

	using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

	using AppCacheColumns = global::OperationBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;

	public partial class InitialSchema : Migration
		{
		private sealed partial class ColumnDefinitions
			{
			internal void DefinePrimaryKey47(CreateTableBuilder<AppCacheColumns> table)
				{
				// Each table gets its own key name because PostgreSQL index names, including those
				// behind primary keys, must be unique within a schema.
				table.PrimaryKey("PK_AppCaches47", x => x.Id);
				}

			internal AppCacheColumns DefineColumns47(ColumnsBuilder table)
				{
				// Tables 47 and 48 share this helper, so any change to it alters the columns of
				// both.
				return DefineAppCacheColumns_InitialSchema_5(table);
				}

			internal void DefinePrimaryKey48(CreateTableBuilder<AppCacheColumns> table)
				{
				table.PrimaryKey("PK_AppCaches48", x => x.Id);
				}

			internal AppCacheColumns DefineColumns48(ColumnsBuilder table)
				{
				return DefineAppCacheColumns_InitialSchema_5(table);
				}

			internal void DefinePrimaryKey49(CreateTableBuilder<AppCacheColumns> table)
				{
				table.PrimaryKey("PK_AppCaches49", x => x.Id);
				}

			private static AppCacheColumns DefineAppCacheColumns_InitialSchema_5(ColumnsBuilder table)
				{
				// Identity by default lets PostgreSQL generate the id unless an insert supplies
				// one explicitly.
				var id = table.Column<long>(type: "bigint", nullable: false).Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
				var key = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
				var value = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true);
				var appCacheFolderId = table.Column<long>(type: "bigint", nullable: true);
				var usagePublicKey = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
				var certificateChecksum = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true);
				// Apart from id, this is the only non-nullable column, and no default is declared
				// here.
				var currentCounter = table.Column<int>(type: "integer", nullable: false);
				return new AppCacheColumns(id, key, value, appCacheFolderId, usagePublicKey, certificateChecksum, currentCounter);
				}
			}
		}
	}
