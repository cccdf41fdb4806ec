/*
 * Defines the columns and keys of two SQLite join tables, AppJobTag8 and AppJobTag9, as parts of
 * an Entity Framework Core migration. For each table, one method builds three column operations
 * from a ColumnsBuilder and returns them together as a triple. A second method takes a
 * CreateTableBuilder typed over that same triple and adds a composite primary key and two
 * cascading foreign keys. Because of these types, the key method can only receive a builder made
 * from the column method's result, so each pair serves as the columns and constraints parts of one
 * table creation. The two pairs differ only in the table and key names they use.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;
/// <inheritdoc />
public partial class DropAppDataSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Builds three columns in this order: a non-null GUID stored as TEXT, a non-null 64-bit
        /// integer stored as INTEGER, and a nullable TEXT column limited to 16384 characters. Every
        /// other option stays at its default, so no default values, default SQL or computed SQL are
        /// set.
        /// </summary>
        internal OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> DefineJobTag8Columns(ColumnsBuilder table)
        {
            var type = "TEXT";
            bool? unicode = default(bool?);
        int? maxLength = default(int?);
        // Only the GUID column reads these locals. False here makes that column NOT NULL, and the
        // INTEGER column gets the same result from default(bool).
        var nullable = false;
        var comment = default(string);
            bool? fixedLength = default(bool?);
        var rowVersion = false;
        int? precision = default(int?);
        int? scale = default(int?);
            // The 16384 limit is recorded as column metadata, because SQLite does not enforce
            // lengths on TEXT columns.
            return new OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<Guid>(type: type, unicode: unicode, maxLength: maxLength, nullable: nullable, comment: comment, fixedLength: fixedLength, defaultValue: default(object), defaultValueSql: default(string), computedColumnSql: default(string), rowVersion: rowVersion, name: default(string), stored: default(bool?), precision: precision, scale: scale), table.Column<long>(type: "INTEGER", unicode: default(bool?), maxLength: default(int?), nullable: default(bool), comment: default(string), fixedLength: default(bool?), defaultValue: default(object), defaultValueSql: default(string), computedColumnSql: default(string), rowVersion: default(bool), name: default(string), stored: default(bool?), precision: default(int?), scale: default(int?)), table.Column<string>(type: "TEXT", unicode: default(bool?), maxLength: 16384, nullable: true, comment: default(string), fixedLength: default(bool?), defaultValue: default(object), defaultValueSql: default(string), computedColumnSql: default(string), rowVersion: default(bool), name: default(string), stored: default(bool?), precision: default(int?), scale: default(int?)));
        }
        /// <summary>
        /// JobId and TagId are read from the triple that DefineJobTag8Columns returned, so the
        /// builder must come from that method's result.
        /// </summary>
        internal void AddJobTag8Keys(CreateTableBuilder<OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
        {
            // The composite key over JobId and TagId lets each job-tag pair be stored only once,
            // so inserting the same pair a second time fails.
            table.PrimaryKey("PK_AppJobTag8", x => new { x.JobId, x.TagId });
            // Deleting a row in AppJobQueueTags8 deletes every AppJobTag8 row whose TagId matches
            // that row's Id.
            table.ForeignKey(
                name: "FK_AppJobTag8_AppJobQueueTags8_TagId",
                column: x => x.TagId,
                principalTable: "AppJobQueueTags8",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            // Deleting a job in AppJobs8 likewise removes its AppJobTag8 rows, which keeps links
            // to deleted jobs out of this table.
            table.ForeignKey(
                name: "FK_AppJobTag8_AppJobs8_JobId",
                column: x => x.JobId,
                principalTable: "AppJobs8",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
        /// <summary>
        /// Produces the same three column operations as DefineJobTag8Columns, but the two methods
        /// share nothing, so an edit to one does not reach the other.
        /// </summary>
        internal OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> DefineJobTag9Columns(ColumnsBuilder table)
        {
            var type = "TEXT";
            bool? unicode = default(bool?);
        int? maxLength = default(int?);
        var nullable = false;
        var comment = default(string);
            bool? fixedLength = default(bool?);
        var rowVersion = false;
        int? precision = default(int?);
        int? scale = default(int?);
            // Example: a row holds a GUID as text, a 64-bit number and up to 16384 characters of
            // text, and only the text column may be null.
            return new OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(table.Column<Guid>(type: type, unicode: unicode, maxLength: maxLength, nullable: nullable, comment: comment, fixedLength: fixedLength, defaultValue: default(object), defaultValueSql: default(string), computedColumnSql: default(string), rowVersion: rowVersion, name: default(string), stored: default(bool?), precision: precision, scale: scale), table.Column<long>(type: "INTEGER", unicode: default(bool?), maxLength: default(int?), nullable: default(bool), comment: default(string), fixedLength: default(bool?), defaultValue: default(object), defaultValueSql: default(string), computedColumnSql: default(string), rowVersion: default(bool), name: default(string), stored: default(bool?), precision: default(int?), scale: default(int?)), table.Column<string>(type: "TEXT", unicode: default(bool?), maxLength: 16384, nullable: true, comment: default(string), fixedLength: default(bool?), defaultValue: default(object), defaultValueSql: default(string), computedColumnSql: default(string), rowVersion: default(bool), name: default(string), stored: default(bool?), precision: default(int?), scale: default(int?)));
        }
        /// <summary>
        /// Counterpart of AddJobTag8Keys for the builder made from DefineJobTag9Columns, with every
        /// constraint and table name switched to the 9 tables.
        /// </summary>
        internal void AddJobTag9Keys(CreateTableBuilder<OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
        {
            // The same composite key rule applies here: JobId and TagId together identify a row.
            table.PrimaryKey("PK_AppJobTag9", x => new { x.JobId, x.TagId });
            // Deletes in AppJobQueueTags9 cascade into this table through TagId.
            table.ForeignKey(
                name: "FK_AppJobTag9_AppJobQueueTags9_TagId",
                column: x => x.TagId,
                principalTable: "AppJobQueueTags9",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            // Deletes in AppJobs9 cascade through JobId. With both cascades, a link row exists
            // only while both its job and its tag exist.
            table.ForeignKey(
                name: "FK_AppJobTag9_AppJobs9_JobId",
                column: x => x.JobId,
                principalTable: "AppJobs9",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
