#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using AppFSMBucketColumns = OperationBuilderTuple2<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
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

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureBucketsKey(CreateTableBuilder<AppFSMBucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets4", x => x.Id);
            }

            internal AppFSMBucketColumns BucketColumns(ColumnsBuilder table)
            {
                var id = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                var shortText1 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var shortText2 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var shortText3 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var longText = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
                var optionalNumber = table.Column<long>(type: "INTEGER", nullable: true);
                var text1 = table.Column<string>(type: "TEXT", nullable: true);
                var text2 = table.Column<string>(type: "TEXT", nullable: true);
                var number = table.Column<int>(type: "INTEGER", nullable: false);
                var flag1 = table.Column<bool>(type: "INTEGER", nullable: false);
                var flag2 = table.Column<bool>(type: "INTEGER", nullable: false);
                return new AppFSMBucketColumns(id, shortText1, shortText2, shortText3, longText, optionalNumber, text1, text2, number, flag1, flag2);
            }

            internal void ConfigureBucketsKeyAlternate(CreateTableBuilder<AppFSMBucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets40", x => x.Id);
            }
        }
    }
}
