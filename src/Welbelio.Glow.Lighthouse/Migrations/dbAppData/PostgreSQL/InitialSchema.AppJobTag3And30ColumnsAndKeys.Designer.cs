#pragma warning disable 1591, 0114, 0108

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using TagColumns = global::OperationBuilderTriple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

public partial class InitialSchema
{
    private sealed partial class ColumnDefinitions
    {
        internal TagColumns BuildTagColumns8(ColumnsBuilder table)
        {
            return new TagColumns(
                table.Column<Guid>(type: "uuid", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
        }

        internal void BuildTagKeys(CreateTableBuilder<TagColumns> table)
        {
            table.PrimaryKey("PK_AppJobTag3", x => new { x.JobId, x.TagId });
            table.ForeignKey(
                name: "FK_AppJobTag3_AppJobQueueTags3_TagId",
                column: x => x.TagId,
                principalTable: "AppJobQueueTags3",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            table.ForeignKey(
                name: "FK_AppJobTag3_AppJobs3_JobId",
                column: x => x.JobId,
                principalTable: "AppJobs3",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        internal TagColumns BuildTagColumnsRevision(ColumnsBuilder table)
        {
            return new TagColumns(
                table.Column<Guid>(type: "uuid", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
        }

        internal void BuildTagKeysRevision(CreateTableBuilder<TagColumns> table)
        {
            table.PrimaryKey("PK_AppJobTag30", x => new { x.JobId, x.TagId });
            table.ForeignKey(
                name: "FK_AppJobTag30_AppJobQueueTags30_TagId",
                column: x => x.TagId,
                principalTable: "AppJobQueueTags30",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            table.ForeignKey(
                name: "FK_AppJobTag30_AppJobs30_JobId",
                column: x => x.JobId,
                principalTable: "AppJobs30",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        internal TagColumns BuildTagColumnsFinal(ColumnsBuilder table)
        {
            return new TagColumns(
                table.Column<Guid>(type: "uuid", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
        }
    }
}
#pragma warning restore 1591, 0114, 0108
