/*
 * Creates the PostgreSQL "Entries" table for metric samples, where each row carries a timestamp, a
 * metadata id and a value, plus agent, group, service, tag and metric-description text copied
 * beside it. Up_8 is private, so it runs only when another member of this partial class calls it
 * with the migration's builder.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.PostgreSQL
{
    /// <inheritdoc />
    public partial class CreateEntriesTable : Migration
    {
        /// <inheritdoc />
        private void Up_8(MigrationBuilder mb)
        {
            // Every column is declared nullable, yet PostgreSQL forces primary-key columns to NOT
            // NULL, so a row without Timestamp or MetadataId is rejected. The varchar lengths are
            // hard limits: a 301-character MetadataId fails the insert. The byte AgentOS maps to
            // smallint because PostgreSQL has no one-byte integer.
            mb.CreateTable(
                    name: "Entries",
                    columns: table => new
                    {
                        Timestamp = table.Column<DateTimeOffset>(type: "timestamp with time zone", nullable: true),
                        MetadataId = table.Column<string>(type: "character varying(300)", nullable: true),
                        Value = table.Column<double>(type: "double precision", nullable: true),
                        AgentId = table.Column<string>(type: "character varying(50)", nullable: true),
                        AgentName = table.Column<string>(type: "text", nullable: true),
                        AgentOS = table.Column<byte>(type: "smallint", nullable: true),
                        AgentGroupPath = table.Column<string>(type: "text", nullable: true),
                        AgentGroupId = table.Column<string>(type: "character varying(50)", nullable: true),
                        ServiceName = table.Column<string>(type: "text", nullable: true),
                        ServiceId = table.Column<string>(type: "character varying(50)", nullable: true),
                        TagsHash = table.Column<string>(type: "character varying(124)", nullable: true),
                        userDefinedTags = table.Column<string>(type: "text", nullable: true),
                        MetricName = table.Column<string>(type: "text", nullable: true),
                        UnitName = table.Column<string>(type: "text", nullable: true),
                        MetricDescription = table.Column<string>(type: "text", nullable: true),
                        MetricType = table.Column<string>(type: "text", nullable: true),
                        ObservableInstrument = table.Column<string>(type: "text", nullable: true),
                        serviceDefinedTags = table.Column<string>(type: "text", nullable: true)
                    },
                    constraints: table =>
                    {
                        // The key covers only Timestamp and MetadataId, so two rows with the same
                        // instant and metadata id collide even if AgentId or TagsHash differ.
                        table.PrimaryKey("PK_Entries_QESMEp", x => new { x.Timestamp, x.MetadataId });
                    });
        }
    }
}
