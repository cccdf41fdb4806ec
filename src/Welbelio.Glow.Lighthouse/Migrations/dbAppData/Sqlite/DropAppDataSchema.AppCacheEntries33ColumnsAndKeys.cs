/*
 * Describes, for an EF Core migration against SQLite, the sixteen columns and the two constraints
 * of a table whose constraint names refer to AppCacheEntries33. DefineCacheColumns5 builds one
 * AddColumnOperation builder per column and packs them, in a fixed order, into a single tuple
 * object. AddCacheKeys then receives a CreateTableBuilder typed over that same tuple and picks
 * columns out of it with member selectors to declare the primary key and a cascading foreign key
 * to AppCaches33. The two methods share nothing but that tuple type. The keys can only be added on
 * a builder produced from these columns, so the column method is used first, as the columns
 * callback of a table creation, and the key method afterwards on the resulting builder.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
	public partial class DropAppDataSchema : Migration
	{
		private sealed partial class ColumnDefinitions
		{
			/// <summary>
			/// Returns the column set without creating a table itself: each table.Column call only
			/// produces a builder for an AddColumnOperation, and the code that creates the table
			/// decides how they are applied. The ColumnsBuilder parameter matches what EF Core
			/// passes to the columns callback of CreateTable, so this method fits that callback's
			/// shape. Eight columns are declared NOT NULL and eight allow null. The CLR types long,
			/// int, string, byte[] and DateTime are stored under SQLite's INTEGER, TEXT and BLOB
			/// types.
			/// </summary>
			internal global::OperationBuilderTuple3<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>
			DefineCacheColumns5(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
			{
				// The constructor arguments are positional, so their order decides which tuple
				// slot holds which column builder. AddCacheKeys reads those slots by member, so
				// moving a line here changes which column becomes the primary key or the foreign
				// key. The first column carries Sqlite:Autoincrement, which the SQLite provider
				// honours only on an INTEGER primary key, so it has to be the column the primary
				// key selects. DateTime values are stored as TEXT. The maxLength values on the
				// TEXT and BLOB columns are kept on the operation and are not written into the
				// type name, which stays plain TEXT or BLOB.
				return new global::OperationBuilderTuple3<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(
					table.Column<long>(type: "INTEGER", nullable: false).Annotation("Sqlite:Autoincrement", true),
					table.Column<long>(type: "INTEGER", nullable: false),
					table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
					table.Column<int>(type: "INTEGER", nullable: false),
					table.Column<int>(type: "INTEGER", nullable: false),
					table.Column<long>(type: "INTEGER", nullable: false),
					table.Column<string>(type: "TEXT", maxLength: 16777216, nullable: true),
					table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
					table.Column<long>(type: "INTEGER", nullable: true),
					table.Column<int>(type: "INTEGER", nullable: true),
					table.Column<int>(type: "INTEGER", nullable: true),
					table.Column<long>(type: "INTEGER", nullable: true),
					table.Column<long>(type: "INTEGER", nullable: true),
					table.Column<long>(type: "INTEGER", nullable: false),
					table.Column<DateTime>(type: "TEXT", nullable: false),
					table.Column<DateTime>(type: "TEXT", nullable: false));
			}

			/// <summary>
			/// Adds the table's constraints through the builder that CreateTable passes to its
			/// constraints callback. The builder's type argument must be exactly the tuple
			/// DefineCacheColumns5 returns, otherwise the selector lambdas below would not compile
			/// against it. Any change to the column list has to be mirrored in both signatures at
			/// once.
			/// </summary>
			internal void AddCacheKeys(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::OperationBuilderTuple3<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
			{
				// The selector returns one of the column builders from the tuple, and EF Core
				// resolves the key from the column that builder defined. Naming the constraint
				// explicitly keeps it fixed in the schema instead of leaving it to convention. The
				// selected column should be the autoincrement one defined first in
				// DefineCacheColumns5.
				table.PrimaryKey("PK_AppCacheEntries33", x => x.Id);
				// With ReferentialAction.Cascade, deleting a row of AppCaches33 also deletes every
				// row of this table whose CacheId matches that row's principal column. While
				// foreign key checking is on for the SQLite connection, inserting a CacheId that
				// has no matching row in AppCaches33 fails. The explicit constraint name, like the
				// primary key's, keeps the name stable regardless of naming conventions.
				table.ForeignKey("FK_AppCacheEntries33_AppCaches33_CacheId", x => x.CacheId, principalTable: "AppCaches33", principalColumn: "Id", onDelete: ReferentialAction.Cascade);
			}
		}
	}
}
