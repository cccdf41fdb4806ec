using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    [DbContext(typeof(dbAppDataSchemaContext_PostgreSQL))]
    [Migration("20240312115858_v0")]
    partial class InitialSchema
    {
    }
}
