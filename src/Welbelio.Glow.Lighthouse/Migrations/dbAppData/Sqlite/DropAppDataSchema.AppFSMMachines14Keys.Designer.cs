using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
	public partial class DropAppDataSchema : Migration
	{
		private static void BuildMachinesTable7(
			CreateTableBuilder<global::ColumnBuilderTuple2<
				AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
				AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
				AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
				AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
				AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
				AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
		{
			table.PrimaryKey("PK_AppFSMMachines14", x => x.Id);
			table.ForeignKey(
				name: "FK_AppFSMMachines14_AppFSMBuckets14_BucketId",
				column: x => x.BucketId,
				principalTable: "AppFSMBuckets14",
				principalColumn: "Id",
				onDelete: ReferentialAction.Cascade);
		}
	}
}
