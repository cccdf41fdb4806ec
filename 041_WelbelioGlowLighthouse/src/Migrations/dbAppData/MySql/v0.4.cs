using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    [DbContext(typeof(dbAppDataSchemaContext_MySql))]
    [Migration("20240312115834_v0")]
    public partial class v0 : Migration
    {
    }
}
