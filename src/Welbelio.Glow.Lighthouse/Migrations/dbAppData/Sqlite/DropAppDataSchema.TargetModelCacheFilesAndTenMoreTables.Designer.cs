using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    partial class DropAppDataSchema
    {
        /// <inheritdoc />
        private void BuildTargetModel_20_Designer(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.3");

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.CacheFile", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("CacheFileGuid")
                        .HasColumnType("TEXT");

                    b.Property<int>("CompressionLevelUser")
                        .HasColumnType("INTEGER");

                    b.Property<int>("G3d1Size")
                        .HasColumnType("INTEGER");

                    b.Property<int>("G3d2Size")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("UseCompression")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    b.Property<int>("cudaVersionSupport")
                        .HasColumnType("INTEGER");

                    b.Property<long>("littlehopEntityNumber")
                        .HasColumnType("INTEGER");

                    b.Property<long>("lostEntityNumber")
                        .HasColumnType("INTEGER");

                    b.Property<int>("lostTimeMs")
                        .HasColumnType("INTEGER");

                    b.Property<string>("sha512hash")
                        .HasMaxLength(32)
                        .HasColumnType("TEXT");

                    b.Property<int>("status")
                        .HasColumnType("INTEGER");

                    b.Property<string>("statusMessage")
                        .HasMaxLength(1024)
                        .HasColumnType("TEXT");

                    b.Property<string>("traceWorkerStderr")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<string>("traceWorkerStdout")
                        .HasMaxLength(262144)
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("workinfo_kaleidoscope_header")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("workinfo_spaceio_basin")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(16777216)
                        .HasColumnType("BLOB");

                    b.HasKey("Id");

                    b.ToTable("cacheFiles");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.ExpressionToken", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("GuidString")
                        .IsRequired()
                        .HasMaxLength(64)
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("GuidString")
                        .IsUnique();

                    b.ToTable("expression_token");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedConditionalExpression", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Expression")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(262144)
                        .HasColumnType("BLOB");

                    b.Property<long?>("HashId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("TokenId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("HashId");

                    b.HasIndex("TokenId");

                    b.ToTable("minified_conditional_expression");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedDestinationConditionalExpression", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("MinifiedConditionalExpressionId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MinifiedDestinationExpressionId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MinifiedSourceExpressionId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("MinifiedConditionalExpressionId");

                    b.HasIndex("MinifiedDestinationExpressionId");

                    b.HasIndex("MinifiedSourceExpressionId");

                    b.ToTable("minified_destination_conditional_expression");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedHash", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("HashValue")
                        .IsRequired()
                        .HasColumnType("BLOB");

                    b.HasKey("Id");

                    b.ToTable("minified_hash");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedHostConditionalExpression", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("minified_host_conditional_expression");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedSourceConditionalExpression", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("MinifiedConditionalExpressionId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MinifiedSourceExpressionId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("MinifiedConditionalExpressionId");

                    b.HasIndex("MinifiedSourceExpressionId");

                    b.ToTable("minified_source_conditional_expression");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedTerminalExpression", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("Constant")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(262144)
                        .HasColumnType("BLOB");

                    b.Property<long?>("ConstantNext")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("Inverted")
                        .HasColumnType("INTEGER");

                    b.Property<long>("TerminalExpressionId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("ConstantNext");

                    b.HasIndex("TerminalExpressionId");

                    b.ToTable("minified_terminal_expression");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedTokenConditionalExpression", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("MinifiedConditionalExpressionId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MinifiedTokenExpressionId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("MinifiedConditionalExpressionId");

                    b.HasIndex("MinifiedTokenExpressionId");

                    b.ToTable("minified_token_conditional_expression");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.HostsCacheFilesLink", b =>
                {
                    b.Property<int>("HostId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CacheFileId")
                        .HasColumnType("INTEGER");

                    b.HasKey("HostId", "CacheFileId");

                    b.ToTable("hostsCacheFilesLinks");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.HostsCacheHologramsLink", b =>
                {
                    b.Property<int>("HostId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("CacheHologramId")
                        .HasColumnType("INTEGER");

                    b.HasKey("HostId", "CacheHologramId");

                    b.ToTable("hostsCacheHologramsLinks");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.HostsRequestLog", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("AcceptCharsetRequestHeaderField")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("AcceptLanguageRequestHeaderField")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ClientHost")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ContentTypeRequestHeaderField")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("HostName")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("LastModifiedRequestHeaderField")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("OtherRequestHeaderFields")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(262144)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("RefererRequestHeaderField")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("RequestFileLocalPath")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("RequestFileLocalPathValidity")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("RequestFileLocalPathValidityChanges")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("RequestMethod")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("RequestPath")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("RequestProtocol")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ResponseStatusCodeDescription")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ServerHost")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("UserAgentRequestHeaderField")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("ValidRequestFunctionName")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("XRealIPRequestHeaderField")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(256)
                        .HasColumnType("BLOB");

                    b.Property<int>("RequestFileLocalPathExists")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ResponseContentLength")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ResponseContentRange_To")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ResponseCookies_count")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ResponseHeaders_count")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ResponseStatusCode")
                        .HasColumnType("INTEGER");

                    b.Property<long>("TimestampDateTime_ticks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("TimestampStopwatch_ticks")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("hostsRequestLog");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedTokenConditionalExpression", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedConditionalExpression", "MinifiedConditionalExpression")
                        .WithMany("MinifiedTokenConditionalExpressions")
                        .HasForeignKey("MinifiedConditionalExpressionId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedConditionalExpression", "MinifiedTokenExpression")
                        .WithMany()
                        .HasForeignKey("MinifiedTokenExpressionId");

                    b.Navigation("MinifiedConditionalExpression");

                    b.Navigation("MinifiedTokenExpression");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedConditionalExpression", b =>
                        {
                            b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedHash", "Hash")
                                .WithMany("MinifiedTokenConditionalExpressions")
                                .HasForeignKey("HashId");

                            b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.ExpressionToken", "Token")
                                .WithMany("MinifiedConditionalExpressions")
                                .HasForeignKey("TokenId")
                                .OnDelete(DeleteBehavior.Cascade)
                                .IsRequired();

                            b.Navigation("Hash");

                            b.Navigation("Token");
                        });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedDestinationConditionalExpression", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedConditionalExpression", "MinifiedConditionalExpression")
                        .WithMany()
                        .HasForeignKey("MinifiedConditionalExpressionId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedHostConditionalExpression", "MinifiedDestinationExpression")
                        .WithMany()
                        .HasForeignKey("MinifiedDestinationExpressionId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedHostConditionalExpression", "MinifiedSourceExpression")
                        .WithMany()
                        .HasForeignKey("MinifiedSourceExpressionId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.Navigation("MinifiedConditionalExpression");

                    b.Navigation("MinifiedDestinationExpression");

                    b.Navigation("MinifiedSourceExpression");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedSourceConditionalExpression", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedConditionalExpression", "MinifiedConditionalExpression")
                        .WithMany()
                        .HasForeignKey("MinifiedConditionalExpressionId");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedHostConditionalExpression", "MinifiedSourceExpression")
                        .WithMany()
                        .HasForeignKey("MinifiedSourceExpressionId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.Navigation("MinifiedConditionalExpression");

                    b.Navigation("MinifiedSourceExpression");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedTerminalExpression", b =>
                {
                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedTerminalExpression", "MinifiedTerminalExpressionNext")
                        .WithMany()
                        .HasForeignKey("ConstantNext");

                    b.HasOne("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedTerminalExpression", "MinifiedTerminalExpression")
                        .WithMany()
                        .HasForeignKey("TerminalExpressionId");

                    b.Navigation("MinifiedTerminalExpression");

                    b.Navigation("MinifiedTerminalExpressionNext");
                });


            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.ExpressionToken", b =>
                {
                    b.Navigation("MinifiedConditionalExpressions");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedConditionalExpression", b =>
                {
                    b.Navigation("MinifiedTokenConditionalExpressions");
                });

            modelBuilder.Entity("Welbelio.Glow.Lighthouse.AppDataDatabase.ExpressionParser.MinifiedHash", b =>
                {
                    b.Navigation("MinifiedTokenConditionalExpressions");
                });
#pragma warning restore 612, 618
        }
    }
}
