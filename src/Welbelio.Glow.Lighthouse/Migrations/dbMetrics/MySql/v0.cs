/*
 * Adds a composite primary key named PK_Entries_Q over the Timestamp and MetadataId columns to a
 * table being created in an Entity Framework Core migration. The nested helper receives that
 * table's create-table builder, typed over a 53-column set, and sets only the key, leaving the
 * columns to the builder's creator.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class PrimaryKeyConfigurer
        {
            /// <summary>
            /// The parameter type lists one AddColumnBuilder per column, 53 in all, so only a
            /// builder whose column set has exactly that shape can be passed.
            /// </summary>
            internal void ConfigurePrimaryKey(CreateTableBuilder<ColumnSet<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                // The member order inside the pair fixes the key's column order, Timestamp first
                // and then MetadataId.
                table.PrimaryKey("PK_Entries_Q", x => new TimestampMetadataPair<AddColumnBuilder, AddColumnBuilder>(x.Timestamp, x.MetadataId));
            }
        }
    }
}
