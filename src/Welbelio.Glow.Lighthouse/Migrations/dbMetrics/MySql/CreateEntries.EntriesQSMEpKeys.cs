/*
 * Sets the primary key of the Entries table in a MySQL migration to the pair of Timestamp and
 * MetadataId, from a helper nested inside the partial CreateEntries migration that receives the
 * twenty-column table builder.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Column = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MySql
{
    /// <inheritdoc />
    public partial class CreateEntries : Migration
    {
        private sealed partial class PrimaryKeyConfigurer
        {
            internal void AddEntriesPrimaryKey(CreateTableBuilder<ColumnSet2<Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column>> table)
            {
                // The key columns are read from the constructor arguments in order, so the
                // composite key is Timestamp then MetadataId, named PK_Entries_QSMEp.
                table.PrimaryKey("PK_Entries_QSMEp", x => new TimestampMetadataPair<Column, Column>(x.Timestamp, x.MetadataId));
            }
        }
    }
}
