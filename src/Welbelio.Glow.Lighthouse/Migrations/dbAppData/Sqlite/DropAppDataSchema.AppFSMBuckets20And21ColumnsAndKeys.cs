/*
 * Defines the shared column layout and primary keys for the AppFSMBuckets20 and AppFSMBuckets21
 * tables in a SQLite EF Core migration. AddBucketColumns builds eleven column operations and packs
 * them into one BucketColumns value. The two key methods take a CreateTableBuilder typed on that
 * same value and declare a primary key on its Id member, differing only in the constraint name.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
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

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Puts the primary key of AppFSMBuckets20 on the column that the Id member of the
            /// column set refers to; the string becomes the constraint name.
            /// </summary>
            internal void ConfigureBucketKey20(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets20", x => x.Id);
            }

            /// <summary>
            /// Each Column call only records an AddColumnOperation and returns its builder, so
            /// nothing reaches the database until the migration runs.
            /// </summary>
            internal BucketColumns AddBucketColumns(ColumnsBuilder table)
            {
                // A non-null INTEGER column with the Sqlite:Autoincrement annotation; as the key
                // column, SQLite gives it AUTOINCREMENT, so deleted key values are not handed out
                // again.
                ColumnBuilder id = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true);
                // SQLite does not enforce TEXT lengths, so the 1024 limit lives only in the model
                // metadata.
                ColumnBuilder text1 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                ColumnBuilder text2 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                ColumnBuilder text3 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true);
                // This text column carries a larger 4096 limit than the three above it.
                ColumnBuilder text4 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true);
                ColumnBuilder number = table.Column<long>(type: "INTEGER", nullable: true);
                // These two text columns set no maxLength, so they have no declared bound.
                ColumnBuilder text5 = table.Column<string>(type: "TEXT", nullable: true);
                ColumnBuilder text6 = table.Column<string>(type: "TEXT", nullable: true);
                // In SQLite, int and bool both map to INTEGER, with bools stored as 0 or 1; these
                // three are non-null and have no default here, so every row must supply them.
                ColumnBuilder integer = table.Column<int>(type: "INTEGER", nullable: false);
                ColumnBuilder flag1 = table.Column<bool>(type: "INTEGER", nullable: false);
                ColumnBuilder flag2 = table.Column<bool>(type: "INTEGER", nullable: false);

                // The argument order decides which builder fills each slot of the tuple, so
                // reordering it changes which column a member such as Id selects.
                return new BucketColumns(id, text1, text2, text3, text4, number, text5, text6, integer, flag1, flag2);
            }

            /// <summary>
            /// Declares the same key for AppFSMBuckets21, which reuses this column layout and
            /// differs only in the constraint name.
            /// </summary>
            internal void ConfigureBucketKey21(CreateTableBuilder<BucketColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets21", x => x.Id);
            }
        }
    }
}
