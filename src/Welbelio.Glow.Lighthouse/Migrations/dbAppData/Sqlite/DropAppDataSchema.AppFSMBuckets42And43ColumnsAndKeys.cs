/*
 * Supplies the column layout and primary-key constraints for the SQLite tables AppFSMBuckets42 and
 * AppFSMBuckets43. BuildColumns8 turns EF Core's ColumnsBuilder into an eleven-member tuple of
 * column builders. That tuple is the type both Define methods receive through CreateTableBuilder.
 * EF Core's CreateTable runs the columns function before the constraints action, so the key
 * selectors can only see members that BuildColumns8 has built. Both tables therefore share one
 * column shape and differ only in their key name.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using BucketColumns = global::OperationBuilderTuple2<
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
#pragma warning disable CA1016, IDE1006

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds the primary key for AppFSMBuckets42 to a table whose columns BuildColumns8
            /// already built.
            /// </summary>
            internal void DefineBuckets42(CreateTableBuilder<BucketColumns> table)
            {
                // EF Core emits this text as the constraint name, so it must stay distinct from
                // the AppFSMBuckets43 key.
                table.PrimaryKey("PK_AppFSMBuckets42", x => x.Id);
            }

            /// <summary>
            /// Each call builds new column builders, so one result should feed only one table.
            /// </summary>
            internal BucketColumns BuildColumns8(ColumnsBuilder table)
            {
                // Argument order decides which tuple member each builder lands in, so swapping two
                // entries changes a column's type. The Sqlite:Autoincrement annotation makes the
                // provider emit AUTOINCREMENT for the long key. SQLite does not enforce the 1024
                // and 4096 max lengths on TEXT. The two bool columns are stored as INTEGER 0 or 1.
                return new BucketColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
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

            /// <summary>
            /// Mirrors DefineBuckets42 on the same column tuple, changing only the key name.
            /// </summary>
            internal void DefineBuckets43(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets43", x => x.Id);
            }
        }
    }
}
