/*
 * Declares the composite primary key of the Entries table while the CreateEntriesTable migration
 * builds it, as one piece of the partial EntriesTableDefinition. It receives the table builder
 * typed over the table's 52-column ColumnSet and adds a key named PK_Entries_QS over the Timestamp
 * and MetadataId columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.MetricsDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.PostgreSQL
{
    /// <inheritdoc />
    public partial class CreateEntriesTable : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        private sealed partial class EntriesTableDefinition
        {
            /// <summary>
            /// The parameter's type must name the same fifty-two column builders as the ColumnSet
            /// used to create the table, so adding or removing a column there means changing this
            /// signature too.
            /// </summary>
            internal void ConfigurePrimaryKey2(CreateTableBuilder<ColumnSet<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder>> table)
            {
                // The pair lists Timestamp first and MetadataId second. Any operation that drops
                // or alters this key by name must use PK_Entries_QS.
                table.PrimaryKey("PK_Entries_QS", x => new TimestampMetadataPair<ColumnBuilder, ColumnBuilder>(x.Timestamp, x.MetadataId));
            }
        }
    }
}
