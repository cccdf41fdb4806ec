#pragma warning disable 612, 618
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public partial class DropAppDataTables : Microsoft.EntityFrameworkCore.Migrations.Migration
{
	private sealed partial class ColumnDefinitions
	{
		internal global::OperationBuilderTuple4<
			ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
			ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
			ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
			ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
			ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
			ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_DropAppDataTables_8_Designer(ColumnsBuilder table)
		{
			return new global::OperationBuilderTuple4<
				ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
				ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
				ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
				ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
				ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
				ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
				table.Column<System.Guid>(type: "uniqueidentifier", nullable: false),
				table.Column<long>(type: "bigint", nullable: false),
				table.Column<int>(type: "int", nullable: false),
				table.Column<int>(type: "int", nullable: false),
				table.Column<int>(type: "int", nullable: false),
				table.Column<int>(type: "int", nullable: false),
				table.Column<long>(type: "bigint", nullable: false),
				table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
				table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
				table.Column<int>(type: "int", nullable: false),
				table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
				table.Column<long>(type: "bigint", nullable: false),
				table.Column<int>(type: "int", nullable: false),
				table.Column<int>(type: "int", nullable: false),
				table.Column<int>(type: "int", nullable: false),
				table.Column<int>(type: "int", nullable: false),
				table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
				table.Column<int>(type: "int", nullable: false),
				table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
				table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
				table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
				table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
				table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
				table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
				table.Column<long>(type: "bigint", nullable: false),
				table.Column<long>(type: "bigint", nullable: true),
				table.Column<long>(type: "bigint", nullable: false),
				table.Column<long>(type: "bigint", nullable: false),
				table.Column<long>(type: "bigint", nullable: false),
				table.Column<long>(type: "bigint", nullable: true));
		}
	}
}
