using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    // This migration's Down is Down_Main (DropAppDataSchema.cs: the 651 tables of the v0 schema); its Up is
    // Up_Main (DropAppDataSchema.Up.cs). The other DropAppDataSchema.N pieces hold slices of other migrations
    // (other products' tables, other providers' types, tables outside the 651) and are not run here.
    public partial class DropAppDataSchema
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            Up_Main(migrationBuilder);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            Down_Main(migrationBuilder);
        }
    }
}
