/*
 * Describes, for SQLite, the columns and primary keys of the AppJobQueues21 and AppJobQueues22
 * tables as part of the DropAppDataSchema migration. DefineAppJobQueueColumns turns a
 * ColumnsBuilder into a ten-slot AppJobQueueColumns tuple. The two Build methods each receive a
 * CreateTableBuilder typed over that tuple and only add that table's primary key on its Id member.
 * Both tables are typed over the same column tuple, so a change to the tuple's shape reaches both.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AppJobQueueColumns = global::ColumnBuilderTuple<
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

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildAppJobQueues21Table(CreateTableBuilder<AppJobQueueColumns> table)
            {
                // Only the key is set here, and its constraint name must differ from
                // PK_AppJobQueues22 because the two tables share one column shape.
                table.PrimaryKey("PK_AppJobQueues21", x => x.Id);
            }

            internal AppJobQueueColumns DefineAppJobQueueColumns(ColumnsBuilder table)
            {
                // Arguments are positional and fill the alias's ten type slots in order, so adding
                // or removing a column means editing the alias too. The bools and the int are
                // stored as SQLite INTEGER, and only the first column carries the
                // Sqlite:Autoincrement annotation. The three bounded TEXT columns are capped at
                // 1024, 1024 and 4096.
                return new AppJobQueueColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<string>(type: "TEXT", nullable: true),
                    table.Column<string>(type: "TEXT", nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false));
            }

            internal void BuildAppJobQueues22Table(CreateTableBuilder<AppJobQueueColumns> table)
            {
                // Same key setup as the 21 table, under its own constraint name.
                table.PrimaryKey("PK_AppJobQueues22", x => x.Id);
            }
        }
    }
}
