using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

#pragma warning disable CA1814

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
		private sealed partial class ColumnDefinitions
		{
			internal void AddCacheEntryConstraints(CreateTableBuilder<OperationBuilderTuple3<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
			{
				table.PrimaryKey("PK_AppCacheEntries6", x => x.Id);
				// Cascade means deleting an AppCaches6 row also deletes every entry row
				// referencing it.
				table.ForeignKey(
					name: "FK_AppCacheEntries6_AppCaches6_CacheId",
					column: x => x.CacheId,
					principalTable: "AppCaches6",
					principalColumn: "Id",
					onDelete: ReferentialAction.Cascade);
			}

			internal BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineCacheEntryColumns11(ColumnsBuilder table)
			{
				// Identity column so MySQL assigns each row's id on insert; the primary key
				// constraints are defined on this column.
				var Id = table.Column<long>(type: "bigint", nullable: false).Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
				// Non-nullable, so every row must point at an existing AppCaches6 row through the
				// foreign key.
				var CacheId = table.Column<long>(type: "bigint", nullable: false);
				var Name = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true).Annotation("MySql:CharSet", "utf8mb4");
				var Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true).Annotation("MySql:CharSet", "utf8mb4");
				// Order is Id, CacheId, Name, Value; the constraint methods select x.Id and
				// x.CacheId from this result.
				return new BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(Id, CacheId, Name, Value);
			}

			internal void AddCacheTagConstraints2(CreateTableBuilder<BuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
			{
				table.PrimaryKey("PK_AppCacheTags6", x => x.Id);
				table.ForeignKey(
					name: "FK_AppCacheTags6_AppCaches6_CacheId",
					column: x => x.CacheId,
					principalTable: "AppCaches6",
					principalColumn: "Id",
					onDelete: ReferentialAction.Cascade);
			}
		}
    }
}
