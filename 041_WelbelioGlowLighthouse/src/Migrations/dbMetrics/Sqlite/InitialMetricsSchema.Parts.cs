using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.Sqlite
{
    // This migration stands in several pieces, each holding a slice of Up, Down and BuildTargetModel;
    // the overrides below run every slice, in piece order.
    public partial class InitialMetricsSchema
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            Up_4(migrationBuilder);
            Up_5(migrationBuilder);
            Up_6(migrationBuilder);
            Up_7(migrationBuilder);
            Up_8(migrationBuilder);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            Down_Main(migrationBuilder);
            Down_4(migrationBuilder);
            Down_8(migrationBuilder);
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            BuildTargetModel_2(modelBuilder);
        }
    }
}
