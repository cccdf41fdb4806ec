using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
#pragma warning disable CA1062 // Validate arguments of public methods

        /// <summary>
        /// Generic so it accepts the anonymous columns type CreateTable builds; both expressions
        /// select properties of that type.
        /// </summary>
        private static void ConfigureMachinesTable2<TColumns>(
            CreateTableBuilder<TColumns> table,
            Expression<Func<TColumns, object>> idColumn,
            Expression<Func<TColumns, object>> bucketIdColumn)
        {
            table.PrimaryKey("PK_AppFSMMachines11", idColumn);
            // Cascade means deleting a row in AppFSMBuckets11 also deletes every machine whose
            // BucketId refers to it, so no machine outlives its bucket.
            table.ForeignKey(
                name: "FK_AppFSMMachines11_AppFSMBuckets11_BucketId",
                column: bucketIdColumn,
                principalTable: "AppFSMBuckets11",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
