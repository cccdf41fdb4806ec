/*
 * Adds primary and foreign keys to four link tables inside an Entity Framework Core migration that
 * creates tables. Each method takes the builder of one table being created and declares two things
 * on it: a composite primary key over its two ID columns, and two foreign keys to the tables those
 * IDs point to. The methods share no state and do not depend on each other, so they can be called
 * in any order. Each one must receive the builder for the table its key names refer to.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class CacheEntryTagTables
        {
            /// <summary>
            /// The composite key allows each (CacheEntryId, CacheTagId) pair only once. For
            /// example, entry 5 can carry tag 2 a single time, but it can also carry tags 3 and 4.
            /// </summary>
            internal void ConfigureCacheEntryTagKeys(CreateTableBuilder<EntryTagKey<AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag49", x => new EntryTagKey<AddColumnBuilder, AddColumnBuilder>(x.CacheEntryId, x.CacheTagId));

                // With cascade, deleting entry 5 from AppCacheEntries49 also deletes every link
                // row that has CacheEntryId 5. The tag rows themselves stay.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag49_AppCacheEntries49_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries49",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);

                // With cascade, deleting a tag removes all of its links to entries, but the
                // entries stay.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag49_AppCacheTags49_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags49",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// The job tag tables have three columns, but only JobId and TagId form the key. The
            /// third column is left outside the key, so it can repeat across rows.
            /// </summary>
            internal void ConfigureAppJobTag25Keys(CreateTableBuilder<OperationBuilderTriple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag25", x => new JobTagKey<AddColumnBuilder, AddColumnBuilder>(x.JobId, x.TagId));

                // Deleting a queue tag from AppJobQueueTags25 cascades to its link rows here.
                table.ForeignKey(
                    name: "FK_AppJobTag25_AppJobQueueTags25_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);

                // Deleting a job from AppJobs25 removes all of that job's tag links.
                table.ForeignKey(
                    name: "FK_AppJobTag25_AppJobs25_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs25",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// This method is the same as the AppJobTag25 version, with every table and key name
            /// moved to the 26 set.
            /// </summary>
            internal void ConfigureAppJobTag26Keys(CreateTableBuilder<OperationBuilderTriple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag26", x => new JobTagKey<AddColumnBuilder, AddColumnBuilder>(x.JobId, x.TagId));

                table.ForeignKey(
                    name: "FK_AppJobTag26_AppJobQueueTags26_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags26",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);

                table.ForeignKey(
                    name: "FK_AppJobTag26_AppJobs26_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs26",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// This method repeats the pattern for the 27 set. Each name has to point at its own
            /// numbered tables, or the keys would link across sets.
            /// </summary>
            internal void ConfigureAppJobTag27Keys(CreateTableBuilder<OperationBuilderTriple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag27", x => new JobTagKey<AddColumnBuilder, AddColumnBuilder>(x.JobId, x.TagId));

                table.ForeignKey(
                    name: "FK_AppJobTag27_AppJobQueueTags27_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags27",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);

                table.ForeignKey(
                    name: "FK_AppJobTag27_AppJobs27_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs27",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
