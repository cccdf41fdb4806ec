using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    // This migration stands in several pieces, each holding a slice of Up, Down and BuildTargetModel;
    // the overrides below run every slice, in piece order.
    public partial class DropAppDataSchema
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            Up_2(migrationBuilder);
            Up_5(migrationBuilder);
            Up_12(migrationBuilder);
            Up_12_Designer(migrationBuilder);
            Up_16(migrationBuilder);
            Up_17_Designer(migrationBuilder);
            Up_38(migrationBuilder);
            Up_42(migrationBuilder);
            Up_50(migrationBuilder);
            Up_57(migrationBuilder);
            Up_61(migrationBuilder);
            Up_62(migrationBuilder);
            Up_63(migrationBuilder);
            Up_71(migrationBuilder);
            Up_73(migrationBuilder);
            Up_74(migrationBuilder);
            Up_79(migrationBuilder);
            Up_81(migrationBuilder);
            Up_82(migrationBuilder);
            Up_84(migrationBuilder);
            Up_85(migrationBuilder);
            Up_87(migrationBuilder);
            Up_89(migrationBuilder);
            Up_95(migrationBuilder);
            Up_97(migrationBuilder);
            Up_99(migrationBuilder);
            Up_105(migrationBuilder);
            Up_106(migrationBuilder);
            Up_107(migrationBuilder);
            Up_109(migrationBuilder);
            Up_112(migrationBuilder);
            Up_113(migrationBuilder);
            Up_116(migrationBuilder);
            Up_119(migrationBuilder);
            Up_121(migrationBuilder);
            Up_128(migrationBuilder);
            Up_135(migrationBuilder);
            Up_137(migrationBuilder);
            Up_138(migrationBuilder);
            Up_140(migrationBuilder);
            Up_142(migrationBuilder);
            Up_143(migrationBuilder);
            Up_144(migrationBuilder);
            Up_146(migrationBuilder);
            Up_147(migrationBuilder);
            Up_148(migrationBuilder);
            Up_149(migrationBuilder);
            Up_150(migrationBuilder);
            Up_152(migrationBuilder);
            Up_154(migrationBuilder);
            Up_156(migrationBuilder);
            Up_157(migrationBuilder);
            Up_160(migrationBuilder);
            Up_162(migrationBuilder);
            Up_163(migrationBuilder);
            Up_167(migrationBuilder);
            Up_168(migrationBuilder);
            Up_170(migrationBuilder);
            Up_171(migrationBuilder);
            Up_172(migrationBuilder);
            Up_174(migrationBuilder);
            Up_175(migrationBuilder);
            Up_176(migrationBuilder);
            Up_177(migrationBuilder);
            Up_178(migrationBuilder);
            Up_179(migrationBuilder);
            Up_180(migrationBuilder);
            Up_181(migrationBuilder);
            Up_182(migrationBuilder);
            Up_186(migrationBuilder);
            Up_188(migrationBuilder);
            Up_189(migrationBuilder);
            Up_193(migrationBuilder);
            Up_197(migrationBuilder);
            Up_198(migrationBuilder);
            Up_200(migrationBuilder);
            Up_204(migrationBuilder);
            Up_205(migrationBuilder);
            Up_208(migrationBuilder);
            Up_210(migrationBuilder);
            Up_212(migrationBuilder);
            Up_214(migrationBuilder);
            Up_215(migrationBuilder);
            Up_217(migrationBuilder);
            Up_222(migrationBuilder);
            Up_225(migrationBuilder);
            Up_228(migrationBuilder);
            Up_229(migrationBuilder);
            Up_DropAppDataSchema_Sqlite(migrationBuilder);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            Down_Main(migrationBuilder);
            Down_2(migrationBuilder);
            Down_5(migrationBuilder);
            Down_57(migrationBuilder);
            Down_61(migrationBuilder);
            Down_62(migrationBuilder);
            Down_71(migrationBuilder);
            Down_79(migrationBuilder);
            Down_82(migrationBuilder);
            Down_84(migrationBuilder);
            Down_87(migrationBuilder);
            Down_95(migrationBuilder);
            Down_99(migrationBuilder);
            Down_138(migrationBuilder);
            Down_142(migrationBuilder);
            Down_149(migrationBuilder);
            Down_156(migrationBuilder);
            Down_160(migrationBuilder);
            Down_168(migrationBuilder);
            Down_175(migrationBuilder);
            Down_178(migrationBuilder);
            Down_180(migrationBuilder);
            Down_186(migrationBuilder);
            Down_193(migrationBuilder);
            Down_205(migrationBuilder);
            Down_215(migrationBuilder);
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            BuildTargetModel_2_Designer(modelBuilder);
            BuildTargetModel_7_Designer(modelBuilder);
            BuildTargetModel_10_Designer(modelBuilder);
            BuildTargetModel_13_Designer(modelBuilder);
            BuildTargetModel_15_Designer(modelBuilder);
            BuildTargetModel_20_Designer(modelBuilder);
            BuildTargetModel_21_Designer(modelBuilder);
            BuildTargetModel_82(modelBuilder);
        }
    }
}
