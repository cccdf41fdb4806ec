/*
 * Defines, for an Entity Framework Core migration, the shared column layout and primary keys of
 * two SQL Server job queue tables. DefineColumns12 returns ten add-column builders packed into one
 * ColumnSet tuple, and AddPrimaryKey27 and AddPrimaryKey28 then key a table built from that tuple
 * on its Id member.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL {
    using ColumnSet = ColumnBuilderTuple<
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>>;

    /// <inheritdoc />
    public partial class DropAppDataTables : Migration {
        private sealed partial class ColumnDefinitions {
            /// <summary>
            /// The table builder must be typed on ColumnSet so the lambda can select the tuple's Id
            /// member as the key column.
            /// </summary>
            internal void AddPrimaryKey27(CreateTableBuilder<ColumnSet> table) {
                table.PrimaryKey("PK_AppJobQueues27", x => x.Id);
            }

            /// <summary>
            /// The ten builders fill the tuple positions in argument order, so reordering them
            /// changes which property each column binds to. The first is a non-null bigint identity
            /// that starts at 1 and steps by 1.
            /// </summary>
            internal ColumnSet DefineColumns12(ColumnsBuilder table) {
                return new ColumnSet(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(max)", nullable: true),
                    table.Column<string>(type: "nvarchar(450)", nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false));
            }

            /// <summary>
            /// Matches AddPrimaryKey27 except for the constraint name.
            /// </summary>
            internal void AddPrimaryKey28(CreateTableBuilder<ColumnSet> table) {
                table.PrimaryKey("PK_AppJobQueues28", x => x.Id);
            }
        }
    }
}
