/*
 * Defines the twenty-four column definitions of one SQLite table and returns them together as a
 * single tuple object. The schema's nullability follows the CLR types: value-type columns are NOT
 * NULL unless declared nullable. Strings are always nullable, some with a maximum length.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using System;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
	/// <inheritdoc />
	public partial class DropAppDataSchema : Migration
	{
		private sealed partial class ColumnDefinitions
		{
			/// <summary>
			/// Calls table.Column&lt;T&gt; once per column, so the tuple's slots follow argument
			/// order. Moving an argument changes which column every later slot holds, and each
			/// slot's CLR type and nullability must still match its generic position. Three long
			/// columns and the final DateTime are the only nullable value-type columns.
			/// </summary>
			internal ColumnBuilderTuple2<
				AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
				AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
				AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
				AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildColumns49(ColumnsBuilder table)
			{
				// SQLite has only storage classes, so Guid, string and DateTime columns are
				// declared as TEXT, while int, long and bool are declared as INTEGER, with bool
				// kept as 0 or 1. The maxLength values (4096, 32, 32, 2048, 256) are not enforced
				// by SQLite itself on TEXT columns. One string column has no length limit at all.
				return new ColumnBuilderTuple2<
					AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
					AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
					AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
					AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
					table.Column<Guid>		(type: "TEXT"	, nullable: false),
					table.Column<long>		(type: "INTEGER", nullable: false),
					table.Column<int>		(type: "INTEGER", nullable: false),
					table.Column<int>		(type: "INTEGER", nullable: false),
					table.Column<int>		(type: "INTEGER", nullable: false),
					table.Column<string>	(type: "TEXT"	, maxLength: 4096	, nullable: true),
					table.Column<long>		(type: "INTEGER", nullable: false),
					table.Column<string>	(type: "TEXT"	, maxLength: 32	, nullable: true),
					table.Column<string>	(type: "TEXT"	, maxLength: 32	, nullable: true),
					table.Column<string>	(type: "TEXT"	, maxLength: 2048	, nullable: true),
					table.Column<int>		(type: "INTEGER", nullable: false),
					table.Column<long>		(type: "INTEGER", nullable: true),
					table.Column<long>		(type: "INTEGER", nullable: true),
					table.Column<string>	(type: "TEXT"	, nullable: true),
					table.Column<bool>		(type: "INTEGER", nullable: false),
					table.Column<bool>		(type: "INTEGER", nullable: false),
					table.Column<long>		(type: "INTEGER", nullable: false),
					table.Column<string>	(type: "TEXT"	, maxLength: 256	, nullable: true),
					table.Column<long>		(type: "INTEGER", nullable: false),
					table.Column<long>		(type: "INTEGER", nullable: true),
					table.Column<long>		(type: "INTEGER", nullable: false),
					table.Column<long>		(type: "INTEGER", nullable: false),
					table.Column<long>		(type: "INTEGER", nullable: false),
					table.Column<DateTime>	(type: "TEXT"	, nullable: true));
			}
		}
	}
}
