/*
 * Supplies helpers for a SQLite EF Core migration that configure the keys of an AppJobs32 table
 * and an AppJobQueueTags33 table, and build a four-column set for a create-table call. The key
 * helpers act on a CreateTableBuilder inside a table's constraints callback, so the columns they
 * name must already exist in that table's column object.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Sets Id as the primary key, and ties QueueId to AppJobQueues32.Id with cascade
            /// delete, so deleting a queue row also deletes its job rows. The table's column type
            /// is a wrapper of thirty column builders.
            /// </summary>
            internal void BuildAppJobsTable10(CreateTableBuilder<OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobs32", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppJobs32_AppJobQueues32_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineAppJobColumns10(ColumnsBuilder table)
            {
                // Arguments are positional, so reordering them changes which wrapper slot, and so
                // which column, gets each type. The first column is a non-null INTEGER marked with
                // the Sqlite:Autoincrement annotation. The second is a non-null INTEGER, and the
                // last two are nullable TEXT of up to 16384 characters.
                return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Sets Id as the primary key, and ties QueueId to AppJobQueues33.Id with cascade
            /// delete, so removing a queue removes its tag rows.
            /// </summary>
            internal void BuildAppJobQueueTagsTable10(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags33", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppJobQueueTags33_AppJobQueues33_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
