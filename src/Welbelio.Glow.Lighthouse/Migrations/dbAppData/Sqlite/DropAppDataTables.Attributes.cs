using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    [DbContext(typeof(dbAppDataSchemaContext_Sqlite))]
    [Migration("20250704054049_v1")]
    public partial class DropAppDataTables : Migration
    {
    }
}
