/*
 * Builds the column list and primary key for a ten-column PostgreSQL table. Each column method
 * fills a tuple of column operations from the caller's ColumnsBuilder, and AddPrimaryKey then
 * works on the CreateTableBuilder typed on that tuple. DefineColumns7 and DefineTableColumns emit
 * the same columns, so either can supply the table.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

public partial class InitialSchema : Migration
{
    private sealed partial class ColumnDefinitions {
        /// <summary>
        /// The first column is a non-null bigint that Npgsql fills as an identity generated by
        /// default, so inserts may omit it or pass their own value. The string columns are limited
        /// to 1024, 1024 and 4096 characters, while the two text columns have no limit.
        /// </summary>
        internal ColumnBuilderTuple<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineColumns7(ColumnsBuilder table)
        {
            // Every slot has the same ColumnOp type, so swapping two lines still compiles but
            // silently changes the type and nullability held in each position.
            return new ColumnBuilderTuple<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                table.Column<long>(type: "bigint", nullable: true),
                table.Column<string>(type: "text", nullable: true),
                table.Column<string>(type: "text", nullable: true),
                table.Column<int>(type: "integer", nullable: false),
                table.Column<bool>(type: "boolean", nullable: false),
                table.Column<bool>(type: "boolean", nullable: false));
        }

        /// <summary>
        /// The builder's generic argument must match the ten-slot tuple exactly, which ties this
        /// method to tables built from the column methods here.
        /// </summary>
        internal void AddPrimaryKey(CreateTableBuilder<ColumnBuilderTuple<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
        {
            // The key constraint is named PK_AppJobQueues1 and covers the single column the tuple
            // exposes as Id.
            table.PrimaryKey("PK_AppJobQueues1", x => x.Id);
        }

        /// <summary>
        /// This method repeats DefineColumns7 line for line, so an edit to one leaves the other
        /// unchanged.
        /// </summary>
        internal ColumnBuilderTuple<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineTableColumns(ColumnsBuilder table)
        {
            return new ColumnBuilderTuple<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                table.Column<long>(type: "bigint", nullable: true),
                table.Column<string>(type: "text", nullable: true),
                table.Column<string>(type: "text", nullable: true),
                table.Column<int>(type: "integer", nullable: false),
                table.Column<bool>(type: "boolean", nullable: false),
                table.Column<bool>(type: "boolean", nullable: false));
        }
    }
}
