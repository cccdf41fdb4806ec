/*
 * Builds the column sets and key constraints for four tag tables, numbered 22 through 25, whose
 * definitions are identical apart from their numbered names. Each Build method takes an EF Core
 * ColumnsBuilder and packs four column builders into one BucketTagColumns value. Each Add method
 * receives a CreateTableBuilder of that same type and selects members from it to declare a primary
 * key and a cascading foreign key. The pairs fit the columns and constraints delegates of
 * MigrationBuilder.CreateTable, which runs the columns delegate before the constraints delegate.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using BucketTagColumns = global::OperationBuilderQuad<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns four columns in constructor order: an identity bigint, a required bigint,
            /// and two nullable Unicode text columns.
            /// </summary>
            internal BucketTagColumns BuildBucketTagColumns22(ColumnsBuilder table)
            {
                // "SqlServer:Identity" with "1, 1" has SQL Server number new rows from 1 upward in
                // steps of 1, so inserts leave the first column unset.
                return new BucketTagColumns(
                    table.Column<long>(type: "bigint", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }
            /// <summary>
            /// Takes the builder for the table whose columns BuildBucketTagColumns22 described.
            /// </summary>
            internal void AddBucketTagKeys22(CreateTableBuilder<BucketTagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags22", x => x.Id);
                // AppFSMBuckets22 and its Id column must already exist when this constraint is
                // created. With Cascade, deleting a bucket row also deletes the tag rows that
                // point to it.
                table.ForeignKey("FK_AppFSMBucketTags22_AppFSMBuckets22_BucketId", x => x.BucketId, "AppFSMBuckets22", "Id", onDelete: ReferentialAction.Cascade);
            }
            /// <summary>
            /// Same four columns as BuildBucketTagColumns22; only the paired key names differ.
            /// </summary>
            internal BucketTagColumns BuildBucketTagColumns23(ColumnsBuilder table)
            {
                return new BucketTagColumns(
                    table.Column<long>(type: "bigint", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }
            internal void AddBucketTagKeys23(CreateTableBuilder<BucketTagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags23", x => x.Id);
                // Each numbered tag table references the bucket table with the same number, here
                // 23.
                table.ForeignKey("FK_AppFSMBucketTags23_AppFSMBuckets23_BucketId", x => x.BucketId, "AppFSMBuckets23", "Id", onDelete: ReferentialAction.Cascade);
            }
            /// <summary>
            /// Same column layout again, so a change to one version's columns is not carried over
            /// to the others.
            /// </summary>
            internal BucketTagColumns BuildBucketTagColumns24(ColumnsBuilder table)
            {
                return new BucketTagColumns(
                    table.Column<long>(type: "bigint", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }
            internal void AddBucketTagKeys24(CreateTableBuilder<BucketTagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags24", x => x.Id);
                // Cascade again removes tag rows when their AppFSMBuckets24 row is deleted.
                table.ForeignKey("FK_AppFSMBucketTags24_AppFSMBuckets24_BucketId", x => x.BucketId, "AppFSMBuckets24", "Id", onDelete: ReferentialAction.Cascade);
            }
            /// <summary>
            /// Fourth and last copy of the column layout.
            /// </summary>
            internal BucketTagColumns BuildBucketTagColumns25(ColumnsBuilder table)
            {
                return new BucketTagColumns(
                    table.Column<long>(type: "bigint", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }
            internal void AddBucketTagKeys25(CreateTableBuilder<BucketTagColumns> table)
            {
                table.PrimaryKey("PK_AppFSMBucketTags25", x => x.Id);
                // The constraint name joins the table, referenced table and column, here
                // AppFSMBucketTags25, AppFSMBuckets25 and BucketId.
                table.ForeignKey("FK_AppFSMBucketTags25_AppFSMBuckets25_BucketId", x => x.BucketId, "AppFSMBuckets25", "Id", onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
