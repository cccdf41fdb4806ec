/*
 * Builds SQL Server column and key definitions for the create-table calls of an Entity Framework
 * Core migration. The column builders return their columns bundled in tuple types, whose members
 * serve as column lambdas for CreateTable. AddTagKeys2 is the constraints callback for the table
 * built from BuildTagIdentityColumns and refers to that tuple's Id and CacheId members. Nothing is
 * shared between calls: each method only records operations on the builder it is given.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

public partial class DropAppDataTables : Migration
{
    private sealed partial class ColumnDefinitions
    {
        internal BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp> BuildTagIdentityColumns(ColumnsBuilder table)
        {
            // The "1, 1" identity annotation makes SQL Server generate this key, starting at 1 and
            // stepping by 1, so inserts leave the column out.
            var id = table.Column<long>(type: "bigint", nullable: false)
                .Annotation("SqlServer:Identity", "1, 1");
            // This column is non-nullable with no default, so every tag row must carry its cache
            // row's id, which AddTagKeys2 ties to AppCaches22.Id.
            var cacheId = table.Column<long>(type: "bigint", nullable: false);
            var third = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
            var fourth = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
            return new BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp>(id, cacheId, third, fourth);
        }

        internal void AddTagKeys2(CreateTableBuilder<BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
        {
            table.PrimaryKey("PK_AppCacheTags22", x => x.Id);
            // The arguments after the principal column are the schema (null), on-update NoAction
            // and on-delete Cascade, so deleting a row in AppCaches22 also deletes its rows here.
            table.ForeignKey(
                "FK_AppCacheTags22_AppCaches22_CacheId",
                x => x.CacheId,
                "AppCaches22",
                "Id",
                null,
                ReferentialAction.NoAction,
                ReferentialAction.Cascade);
        }

        internal OperationBuilderTuple3<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
            ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> BuildCacheColumns4(ColumnsBuilder table)
        {
            // The sixteen columns keep a fixed order, and the returned tuple takes them as c1 to
            // c16 in that same order. Adding or moving a column means changing both lists
            // together.
            var c1 = table.Column<long>(type: "bigint", nullable: false)
                .Annotation("SqlServer:Identity", "1, 1");
            var c2 = table.Column<long>(type: "bigint", nullable: false);
            var c3 = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true);
            var c4 = table.Column<int>(type: "int", nullable: false);
            var c5 = table.Column<int>(type: "int", nullable: false);
            var c6 = table.Column<long>(type: "bigint", nullable: false);
            var c7 = table.Column<string>(type: "nvarchar(max)", maxLength: 16777216, nullable: true);
            var c8 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
            var c9 = table.Column<long>(type: "bigint", nullable: true);
            var c10 = table.Column<int>(type: "int", nullable: true);
            var c11 = table.Column<int>(type: "int", nullable: true);
            var c12 = table.Column<long>(type: "bigint", nullable: true);
            var c13 = table.Column<long>(type: "bigint", nullable: true);
            var c14 = table.Column<long>(type: "bigint", nullable: false);
            // Both datetime2 columns are required and have no default, so every insert must supply
            // them.
            var c15 = table.Column<System.DateTime>(type: "datetime2", nullable: false);
            var c16 = table.Column<System.DateTime>(type: "datetime2", nullable: false);
            return new OperationBuilderTuple3<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                c1, c2, c3, c4, c5, c6, c7, c8, c9, c10, c11, c12, c13, c14, c15, c16);
        }
    }
}
