/*
 * Supplies the column and key definitions for the job-to-tag link tables numbered 25 and 26 in the
 * initial PostgreSQL schema migration, as helpers on a class nested inside the partial
 * InitialSchema migration. Each Build method returns an OperationBuilderTriple of three
 * AddColumnOperation builders: a non-null uuid, a non-null bigint and a nullable string of up to
 * 16384 characters. That triple becomes the column object of a create-table call. The matching
 * Configure method takes a CreateTableBuilder typed on the same triple and reads its JobId and
 * TagId members to declare a composite primary key and two cascading foreign keys. Tables 25 and
 * 26 share one column shape and differ only in constraint and principal table names.
 */
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Each call makes three new column builders from the given ColumnsBuilder, mapping
            /// Guid to PostgreSQL uuid and long to bigint. The string column is the only nullable
            /// one. Both the explicit type text and maxLength carry 16384, so changing the length
            /// means editing both.
            /// </summary>
            internal global::OperationBuilderTriple<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildTagTable25Columns(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table) => new global::OperationBuilderTriple<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<global::System.Guid>(type: "uuid", nullable: false), table.Column<long>(type: "bigint", nullable: false), table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            /// <summary>
            /// The x in these lambdas is the triple that a Build method returned as the table's
            /// column object. JobId and TagId must therefore be members of that triple type, or
            /// this code does not compile.
            /// </summary>
            internal void ConfigureTagTable25Keys(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::OperationBuilderTriple<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // Composite key over JobId and TagId, so a job can be linked to a given tag at
                // most once. Primary key columns cannot be null, which agrees with both columns
                // being declared nullable: false.
                table.PrimaryKey("PK_AppJobTag25", x => new global::JobTagKey<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(x.JobId, x.TagId));
                // Deleting a tag row in AppJobQueueTags25 cascades to every link row that points
                // at it. The database rejects any TagId that has no matching Id there.
                // AppJobQueueTags25 has to exist before this constraint can be created.
                table.ForeignKey(
                    name: "FK_AppJobTag25_AppJobQueueTags25_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // The same cascade applies on the job side: removing a row from AppJobs25 drops
                // all of its tag links. A link row therefore lasts only while both its job and its
                // tag exist.
                table.ForeignKey(
                    name: "FK_AppJobTag25_AppJobs25_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
            /// <summary>
            /// Produces the same three columns as the table 25 builder, with identical types,
            /// nullability and length. The two methods are separate, so a change to one shape
            /// leaves the other untouched.
            /// </summary>
            internal global::OperationBuilderTriple<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildTagTable26Columns(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table) => new global::OperationBuilderTriple<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<global::System.Guid>(type: "uuid", nullable: false), table.Column<long>(type: "bigint", nullable: false), table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            /// <summary>
            /// Mirrors the table 25 keys, with each constraint name and principal table switched to
            /// its 26 counterpart.
            /// </summary>
            internal void ConfigureTagTable26Keys(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::OperationBuilderTriple<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // Same composite key rule as table 25: each job and tag pair appears at most once
                // in AppJobTag26.
                table.PrimaryKey("PK_AppJobTag26", x => new global::JobTagKey<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(x.JobId, x.TagId));
                // Deleting a tag in AppJobQueueTags26 cascades to its link rows here. TagId values
                // must match an existing Id in that table.
                table.ForeignKey(
                    name: "FK_AppJobTag26_AppJobQueueTags26_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags26",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job in AppJobs26 cascades to its link rows, so orphaned links cannot
                // remain in table 26.
                table.ForeignKey(
                    name: "FK_AppJobTag26_AppJobs26_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs26",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
            /// <summary>
            /// Returns the same set of uuid, bigint and nullable 16384-character columns as the
            /// numbered builders, built fresh from the given ColumnsBuilder on each call.
            /// </summary>
            internal global::OperationBuilderTriple<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildTagTableColumns(global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table) => new global::OperationBuilderTriple<global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, global::Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<global::Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<global::System.Guid>(type: "uuid", nullable: false), table.Column<long>(type: "bigint", nullable: false), table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
        }
    }
}
