using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMaster.Sqlite
{
    [DbContext(typeof(dbMasterSchemaContext_Sqlite))]
    [Migration("20240312121240_v60")]
    public partial class AddServiceAndSlotKeys : Migration
    {
    }
}
