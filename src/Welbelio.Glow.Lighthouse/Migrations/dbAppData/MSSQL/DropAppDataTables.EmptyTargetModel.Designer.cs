using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    partial class DropAppDataTables
    {
        /// <inheritdoc />
        private void BuildTargetModel_16D(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
        }
    }
}
