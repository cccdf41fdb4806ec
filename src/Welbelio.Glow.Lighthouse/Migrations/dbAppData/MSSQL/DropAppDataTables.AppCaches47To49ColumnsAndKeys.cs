/*
 * Supplies table-creation helpers for the DropAppDataTables migration, for the AppCaches47 to
 * AppCaches49 tables on SQL Server. The Create…Columns methods turn a ColumnsBuilder into a
 * seven-slot AppCacheColumns tuple. That tuple is the column set a CreateTableBuilder works over.
 * The matching Add…PrimaryKey methods then set the key on the column the tuple exposes as Id, so a
 * table's columns must exist before its key is added.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Infrastructure;
using AppCacheColumns = global::OperationBuilderTuple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Names the key PK_AppCaches47, and the key covers only the tuple's Id column.
            /// </summary>
            internal void AddAppCaches47PrimaryKey(CreateTableBuilder<AppCacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches47", x => x.Id);
            }

            /// <summary>
            /// Builds the columns in a fixed order, because the tuple's seven slots are all the
            /// same builder type and only their position tells them apart. The string columns and
            /// the trailing bigint are nullable, while the first and last columns are not.
            /// </summary>
            internal AppCacheColumns CreateAppCaches47Columns(ColumnsBuilder table)
            {
                // The identity annotation "1, 1" gives a seed of 1 and a step of 1, so successive
                // inserts get 1, 2, 3. The nvarchar(max) column keeps a maxLength of 4096 only as
                // model metadata, because its store type is unbounded.
                return new AppCacheColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "int", nullable: false));
            }

            /// <summary>
            /// Uses the same key shape as AppCaches47 under its own constraint name,
            /// PK_AppCaches48.
            /// </summary>
            internal void AddAppCaches48PrimaryKey(CreateTableBuilder<AppCacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches48", x => x.Id);
            }

            /// <summary>
            /// Has column definitions identical to CreateAppCaches47Columns, so the two tables stay
            /// in the same shape only if both methods are changed together.
            /// </summary>
            internal AppCacheColumns CreateAppCaches48Columns(ColumnsBuilder table)
            {
                return new AppCacheColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "int", nullable: false));
            }

            /// <summary>
            /// Sets PK_AppCaches49 on Id, with the same key shape as AppCaches47 and AppCaches48.
            /// </summary>
            internal void AddAppCaches49PrimaryKey(CreateTableBuilder<AppCacheColumns> table)
            {
                table.PrimaryKey("PK_AppCaches49", x => x.Id);
            }
        }
    }
}
