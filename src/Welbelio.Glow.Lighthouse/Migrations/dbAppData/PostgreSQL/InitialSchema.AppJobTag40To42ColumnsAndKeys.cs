/*
 * Defines the column shapes and the keys for the AppJobTag40, AppJobTag41 and AppJobTag42 link
 * tables, which are part of the InitialSchema migration. Each column builder returns three
 * AddColumnOperation builders: a non-null uuid, a non-null bigint and a nullable string of up to
 * 16384 characters. Each table configurator takes a CreateTableBuilder over that same triple type.
 * It then declares a composite primary key on JobId and TagId, plus two cascading foreign keys to
 * the matching job and queue-tag tables of the same numeric suffix.
 */
#nullable disable
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using JobTagColumns = global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
using JobTagColumnKey = global::JobTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

/// <inheritdoc />
public partial class InitialSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        internal void CreateJobTagTable40(CreateTableBuilder<JobTagColumns> table)
        {
            // The key covers both columns together, so each job can be linked to a given tag only
            // once, while one tag can still be linked to many jobs.
            table.PrimaryKey("PK_AppJobTag40", x => new JobTagColumnKey(x.JobId, x.TagId));
            // With cascade, deleting a row in AppJobQueueTags40 also removes every link row that
            // points to it.
            table.ForeignKey(
                name: "FK_AppJobTag40_AppJobQueueTags40_TagId",
                column: x => x.TagId,
                principalTable: "AppJobQueueTags40",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            table.ForeignKey(
                name: "FK_AppJobTag40_AppJobs40_JobId",
                column: x => x.JobId,
                principalTable: "AppJobs40",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// The column types here must match the Id columns of the principal tables, or the foreign
        /// keys declared in the configurators cannot be created.
        /// </summary>
        internal JobTagColumns BuildJobTagColumns6(ColumnsBuilder table)
        {
            return new JobTagColumns(
                table.Column<Guid>(type: "uuid", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
        }

        /// <summary>
        /// Configures AppJobTag41 the same way as the 40 variant, pointing at AppJobs41 and
        /// AppJobQueueTags41.
        /// </summary>
        internal void CreateJobTagTable41(CreateTableBuilder<JobTagColumns> table)
        {
            table.PrimaryKey("PK_AppJobTag41", x => new JobTagColumnKey(x.JobId, x.TagId));
            table.ForeignKey(
                name: "FK_AppJobTag41_AppJobQueueTags41_TagId",
                column: x => x.TagId,
                principalTable: "AppJobQueueTags41",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            table.ForeignKey(
                name: "FK_AppJobTag41_AppJobs41_JobId",
                column: x => x.JobId,
                principalTable: "AppJobs41",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Builds the same three columns as BuildJobTagColumns6, so a change to one that is not
        /// made in the other gives the tag tables different column types.
        /// </summary>
        internal JobTagColumns BuildJobTagColumnsCopy(ColumnsBuilder table)
        {
            return new JobTagColumns(
                table.Column<Guid>(type: "uuid", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
        }

        /// <summary>
        /// Configures AppJobTag42 with the same key layout and cascade rules, but against the 42
        /// principal tables.
        /// </summary>
        internal void CreateJobTagTable42(CreateTableBuilder<JobTagColumns> table)
        {
            table.PrimaryKey("PK_AppJobTag42", x => new JobTagColumnKey(x.JobId, x.TagId));
            table.ForeignKey(
                name: "FK_AppJobTag42_AppJobQueueTags42_TagId",
                column: x => x.TagId,
                principalTable: "AppJobQueueTags42",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            table.ForeignKey(
                name: "FK_AppJobTag42_AppJobs42_JobId",
                column: x => x.JobId,
                principalTable: "AppJobs42",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
