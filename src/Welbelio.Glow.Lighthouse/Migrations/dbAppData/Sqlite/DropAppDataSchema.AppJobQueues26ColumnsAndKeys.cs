/*
 * Defines, for an Entity Framework Core SQLite migration, the ten columns of one table and its
 * primary key. Each build method takes the ColumnsBuilder passed to a CreateTable column lambda
 * and returns ten column builders packed into a single JobColumns tuple. ConfigurePrimaryKey4
 * works on a CreateTableBuilder typed on that same tuple, so its key lambda can pick a column out
 * of it.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

using JobColumns = ColumnBuilderTuple<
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

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

/// <inheritdoc />
public partial class DropAppDataSchema : Migration
{
	sealed partial class ColumnDefinitions
	{
		internal JobColumns BuildColumns12(ColumnsBuilder table)
		{
			// Sqlite:Autoincrement makes EF Core emit AUTOINCREMENT, which SQLite accepts only on
			// an INTEGER PRIMARY KEY, so this column depends on ConfigurePrimaryKey4 making it the
			// key.
			var id = table.Column<long>(type: "INTEGER", nullable: false)
				.Annotation("Sqlite:Autoincrement", true);
			// SQLite does not enforce TEXT lengths, so the 1024 here and the 4096 below go into
			// the migration's column metadata rather than limiting stored values.
			var shortText1 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
			var shortText2 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
			var longText = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
			var number = table.Column<long>(type: "INTEGER", nullable: true);
			var text1 = table.Column<string>(type: "TEXT", nullable: true);
			var text2 = table.Column<string>(type: "TEXT", nullable: true);
			var integer = table.Column<int>(type: "INTEGER", nullable: false);
			// SQLite has no boolean type, so bool columns are stored as INTEGER holding 0 or 1.
			var flag1 = table.Column<bool>(type: "INTEGER", nullable: false);
			var flag2 = table.Column<bool>(type: "INTEGER", nullable: false);
			// The argument order fixes which builder each tuple member holds, so reordering it
			// changes which column a member such as Id refers to.
			return new JobColumns(id, shortText1, shortText2, longText, number, text1, text2, integer, flag1, flag2);
		}

		internal void ConfigurePrimaryKey4(CreateTableBuilder<JobColumns> table)
		{
			// Names the key PK_AppJobQueues26 and places it on the tuple's Id member, which is the
			// autoincrement column when the tuple comes from either build method.
			table.PrimaryKey("PK_AppJobQueues26", x => x.Id);
		}

		internal JobColumns BuildColumnsAlt(ColumnsBuilder table)
		{
			// Builds the same ten columns, with the same types, lengths and nullability, as
			// BuildColumns12, so either method can feed the same CreateTableBuilder<JobColumns>.
			var id = table.Column<long>(type: "INTEGER", nullable: false)
				.Annotation("Sqlite:Autoincrement", true);
			var shortText1 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
			var shortText2 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
			var longText = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
			var number = table.Column<long>(type: "INTEGER", nullable: true);
			var text1 = table.Column<string>(type: "TEXT", nullable: true);
			var text2 = table.Column<string>(type: "TEXT", nullable: true);
			var integer = table.Column<int>(type: "INTEGER", nullable: false);
			var flag1 = table.Column<bool>(type: "INTEGER", nullable: false);
			var flag2 = table.Column<bool>(type: "INTEGER", nullable: false);
			return new JobColumns(id, shortText1, shortText2, longText, number, text1, text2, integer, flag1, flag2);
		}
	}
}
