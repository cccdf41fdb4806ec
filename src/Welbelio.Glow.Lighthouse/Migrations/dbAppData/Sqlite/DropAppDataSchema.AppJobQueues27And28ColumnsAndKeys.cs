/*
 * Defines the column layout shared by two SQLite job-queue tables in a migration, then sets each
 * table's primary key. DefineJobQueueColumns turns a ColumnsBuilder into ten column builders and
 * packs them into the tuple type aliased here. ConfigureJobQueues27 and ConfigureJobQueues28
 * receive a CreateTableBuilder typed over that tuple and declare a key on its Id member. This
 * means both tables get identical columns and differ only in key name.
 */
using JobQueueColumns = global::ColumnBuilderTuple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite {
    public partial class DropAppDataSchema : Microsoft.EntityFrameworkCore.Migrations.Migration {
        private sealed partial class ColumnDefinitions {
            internal void ConfigureJobQueues27(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<JobQueueColumns> table) {
                // The key name is the only table-specific part, so a mismatch with the table name
                // would leave a key named for the other table.
                table.PrimaryKey("PK_AppJobQueues27", x => x.Id);
            }

            internal JobQueueColumns DefineJobQueueColumns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table) {
                // A non-nullable INTEGER marked Sqlite:Autoincrement lets SQLite generate the
                // value that the configure methods use as the primary key.
                var id = table.Column<long>(type: "INTEGER", nullable: false).Annotation("Sqlite:Autoincrement", true);
                // SQLite does not enforce TEXT lengths, so maxLength here is schema metadata
                // rather than a storage limit.
                var name = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var state = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                var data = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
                var baseJobId = table.Column<long>(type: "INTEGER", nullable: true);
                // Unlike name, state and data, these two columns carry no maxLength.
                var type = table.Column<string>(type: "TEXT", nullable: true);
                var status = table.Column<string>(type: "TEXT", nullable: true);
                var service = table.Column<int>(type: "INTEGER", nullable: false);
                // SQLite has no boolean type, so flags are stored as non-nullable INTEGER columns.
                var isEnabled = table.Column<bool>(type: "INTEGER", nullable: false);
                var isPaused = table.Column<bool>(type: "INTEGER", nullable: false);
                // Argument order fixes each builder's position in the tuple, so reordering here
                // changes which column each tuple member refers to.
                return new JobQueueColumns(id, name, state, data, baseJobId, type, status, service, isEnabled, isPaused);
            }

            internal void ConfigureJobQueues28(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<JobQueueColumns> table) {
                // This uses the same Id selection as ConfigureJobQueues27 under its own key name.
                table.PrimaryKey("PK_AppJobQueues28", x => x.Id);
            }
        }
    }
}
