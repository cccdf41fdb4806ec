using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration {
        private sealed partial class ColumnDefinitions {
            /// <summary>
            /// Takes the same ten-column shape that DefineJobQueueColumns4 returns, spelled out in
            /// full.
            /// </summary>
            internal void BuildPrimaryKeyFirst(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::ColumnBuilderTuple<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // Keys on the member named Id. MySQL stores every primary key under the name
                // PRIMARY, so this name matters to EF Core rather than to the server.
                table.PrimaryKey("PK_AppJobQueues7", x => x.Id);
            }

            /// <summary>
            /// Defines the ten job-queue columns for a CreateTable call. The bigint identity column
            /// maps to AUTO_INCREMENT, which MySQL accepts only on a key column, so a table built
            /// from these columns needs one of the primary-key methods below.
            /// </summary>
            internal global::ColumnBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineJobQueueColumns4(ColumnsBuilder table)
            {
                // Arguments are positional. Reordering them changes which column each tuple member
                // holds, including the one the x.Id lambdas select. In utf8mb4 a character takes
                // up to 4 bytes, so varchar(255) needs at most 1020 bytes and varchar(1024) up to
                // 4096.
                return new global::ColumnBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "varchar(255)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<bool>(type: "tinyint(1)", nullable: false),
                    table.Column<bool>(type: "tinyint(1)", nullable: false));
            }

            internal void BuildPrimaryKeySecond(CreateTableBuilder<global::ColumnBuilderTuple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                // Sets the same key as BuildPrimaryKeyFirst under a different name, for the second
                // table built from these columns.
                table.PrimaryKey("PK_AppJobQueues8", x => x.Id);
            }
        }
    }
}
