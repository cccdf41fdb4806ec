using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbMaster.Sqlite
{
    /// <inheritdoc />
    [DbContext(typeof(dbMasterSchemaContext_Sqlite))]
    [Migration("20240312121240_v60")]
    public partial class AddServiceAndSlotKeys : Migration
    {
    }
}
