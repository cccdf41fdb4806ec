/*
 * Supplies one block of SQL Server column definitions for the DropAppDataTables migration. Its
 * single method takes the EF Core ColumnsBuilder of a table being defined and returns 24
 * AddColumnOperation builders packed into one ColumnBuilderTuple2. Each builder sets only the CLR
 * type, store type, nullability and, for some strings, a maximum length. No column name is given
 * here. The caller decides which table these columns belong to and how the tuple's items are used.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
	/// <inheritdoc />
	public partial class DropAppDataTables : Migration
	{
		private sealed partial class ColumnDefinitions
		{
			/// <summary>
			/// Calls table.Column once per argument, in argument order. A builder's position in the
			/// returned tuple is its only identity here, so reordering the arguments changes which
			/// item carries which type. Value-type columns are non-nullable unless nullable: true
			/// is passed. Three bigint columns (the twelfth, thirteenth and twentieth items) and
			/// the final datetime2 are the only nullable value types.
			/// </summary>
			internal ColumnBuilderTuple2<
				OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
				OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
				OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
				OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
				OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
				OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildColumns38(ColumnsBuilder table)
			{
				// The 24 type arguments line up one-for-one with the 24 column arguments. Guid
				// maps to uniqueidentifier, bool to bit and DateTime to datetime2. Where a string
				// column gives maxLength, it usually equals the length in its type, for example
				// nvarchar(32) with maxLength 32. The sixth item is the exception: it keeps
				// nvarchar(max) while carrying maxLength 4096. The fourteenth item is
				// nvarchar(max) with no maxLength at all.
				return new ColumnBuilderTuple2<
					OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
					OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
					OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
					OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
					OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
					OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
					table.Column<Guid>(type: "uniqueidentifier", nullable: false),
					table.Column<long>(type: "bigint", nullable: false),
					table.Column<int>(type: "int", nullable: false),
					table.Column<int>(type: "int", nullable: false),
					table.Column<int>(type: "int", nullable: false),
					table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
					table.Column<long>(type: "bigint", nullable: false),
					table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
					table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
					table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
					table.Column<int>(type: "int", nullable: false),
					table.Column<long>(type: "bigint", nullable: true),
					table.Column<long>(type: "bigint", nullable: true),
					table.Column<string>(type: "nvarchar(max)", nullable: true),
					table.Column<bool>(type: "bit", nullable: false),
					table.Column<bool>(type: "bit", nullable: false),
					table.Column<long>(type: "bigint", nullable: false),
					table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
					table.Column<long>(type: "bigint", nullable: false),
					table.Column<long>(type: "bigint", nullable: true),
					table.Column<long>(type: "bigint", nullable: false),
					table.Column<long>(type: "bigint", nullable: false),
					table.Column<long>(type: "bigint", nullable: false),
					table.Column<DateTime>(type: "datetime2", nullable: true));
			}
		}
	}
}
