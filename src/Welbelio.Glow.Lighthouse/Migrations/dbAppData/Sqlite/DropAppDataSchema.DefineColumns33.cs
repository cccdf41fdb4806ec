/*
 * Builds twenty-four column definitions for one SQLite table in the DropAppDataSchema migration.
 * Each definition comes from calling Column<T> on the given ColumnsBuilder, and all of them are
 * returned together in one ColumnBuilderTuple2. The method only creates AddColumnOperation
 * builders, and the argument order fixes which tuple slot holds which column.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
	public partial class DropAppDataSchema : Migration
	{
		private sealed partial class ColumnDefinitions
		{
			/// <summary>
			/// The tuple's twenty-four type arguments match the twenty-four Column calls one for
			/// one. Adding, removing or reordering a column means changing both this return type
			/// and the constructor call below, and any code that reads the slots by position must
			/// shift the same way.
			/// </summary>
			internal ColumnBuilderTuple2<
				OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
				OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
				OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
				OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
				OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
				OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineColumns33(ColumnsBuilder table)
			{
				// Guid and DateTime values map to TEXT and bool maps to INTEGER, since SQLite has
				// no dedicated types for them. Value-type columns are non-null except the 12th,
				// 13th and 20th long slots and the final DateTime. The strings set maxLength 4096,
				// 32, 32, 2048 and 256, while the 14th slot, also a string, sets none.
				return new ColumnBuilderTuple2<
					OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
					OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
					OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
					OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
					OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
					OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
					table.Column<Guid>(type: "TEXT", nullable: false),
					table.Column<long>(type: "INTEGER", nullable: false),
					table.Column<int>(type: "INTEGER", nullable: false),
					table.Column<int>(type: "INTEGER", nullable: false),
					table.Column<int>(type: "INTEGER", nullable: false),
					table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
					table.Column<long>(type: "INTEGER", nullable: false),
					table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
					table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
					table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
					table.Column<int>(type: "INTEGER", nullable: false),
					table.Column<long>(type: "INTEGER", nullable: true),
					table.Column<long>(type: "INTEGER", nullable: true),
					table.Column<string>(type: "TEXT", nullable: true),
					table.Column<bool>(type: "INTEGER", nullable: false),
					table.Column<bool>(type: "INTEGER", nullable: false),
					table.Column<long>(type: "INTEGER", nullable: false),
					table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
					table.Column<long>(type: "INTEGER", nullable: false),
					table.Column<long>(type: "INTEGER", nullable: true),
					table.Column<long>(type: "INTEGER", nullable: false),
					table.Column<long>(type: "INTEGER", nullable: false),
					table.Column<long>(type: "INTEGER", nullable: false),
					table.Column<DateTime>(type: "TEXT", nullable: true));
			}
		}
	}
}
