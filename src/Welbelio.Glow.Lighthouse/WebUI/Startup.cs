/*
 * Sets up the web UI host: ConfigureServices registers controllers, CORS, the login service,
 * Swagger, JWT bearer authentication, response compression and caching, and a per-IP rate limiter,
 * and Configure then builds the request pipeline that uses them. Tokens are validated against the
 * static issuer, audience and key declared on the class, so whatever issues tokens has to use
 * those same values. Pipeline order matters: the custom middleware runs before static files,
 * routing comes before authentication, and a request that matches nothing falls back to
 * index.html.
 */
using System.IO.Compression;
using System.Net;
using System.Net.Mime;
using System.Net.WebSockets;
using System.Security.Claims;
using System.Threading.RateLimiting;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.RateLimiting;
using Microsoft.AspNetCore.ResponseCompression;
using Microsoft.Extensions.Primitives;
using Microsoft.IdentityModel.Tokens;
using Microsoft.OpenApi;
using Welbelio.Glow.Lighthouse.SPChannelServer;
using Welbelio.Glow.Lighthouse.WebUI.Controllers;
using Welbelio.Glow.Lighthouse.WebUI.Middleware;
using Welbelio.Glow.Lighthouse.WebUI.Services;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Welbelio.Glow.Lighthouse.WebUI
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services)
        {
            // the API's request types leave their filters unset (null); the build's nullable context must not make them required
            services.AddControllers(o => o.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true);
            services.AddCors();
            services.AddSingleton<UserLoginService>();
            services.AddSwaggerGen(options =>
            {
                // Schema ids are full type names with the nested-type "+" turned into ".", so a
                // nested type Outer+Request becomes Namespace.Outer.Request and two nested types
                // with the same short name do not collide.
                options.CustomSchemaIds(x => x.FullName!.Replace("+", "."));
                // The XML doc file is optional: when it is missing from the assembly's folder,
                // Swagger still builds, only without descriptions.
                var xmlPath = Path.Combine(Path.GetDirectoryName(typeof(Startup).Assembly.Location)!, "Welbelio.Glow.SDK.Lighthouse.API.xml");
                if (File.Exists(xmlPath))
                    options.IncludeXmlComments(xmlPath);
            });

            services.AddAuthentication(options =>
            {
                options.DefaultAuthenticateScheme = JwtBearerDefaults.AuthenticationScheme;
                options.DefaultChallengeScheme = JwtBearerDefaults.AuthenticationScheme;
            }).AddJwtBearer(options =>
            {
                // Issuer and audience must match the constants below, and expired tokens are
                // rejected.
                options.TokenValidationParameters = new TokenValidationParameters
                {
                    ValidIssuer = Jwt_Issuer,
                    ValidAudience = Jwt_Audience,
                    IssuerSigningKey = new SymmetricSecurityKey(Jwt_SecretKey),
                    ValidateAudience = true,
                    ValidateIssuer = true,
                    ValidateLifetime = true
                };
            });

            services.AddResponseCompression(opts =>
            {
                // Adding octet-stream and wasm to the defaults lets the .dll and .wasm static
                // files be compressed too.
                opts.MimeTypes = ResponseCompressionDefaults.MimeTypes.Concat(new[] {
                    MediaTypeNames.Application.Octet,
                    "application/wasm"
                });
            });

            services.AddResponseCaching();
            services.AddRateLimiter(limiterOptions =>
            {
                // Each remote IP gets its own token bucket. A client can burst up to 10000
                // requests, and the bucket then refills at 500 tokens per second. Up to 500
                // further requests wait in the queue, oldest first, and any request beyond that is
                // rejected.
                limiterOptions.GlobalLimiter = PartitionedRateLimiter.Create<HttpContext, IPAddress>(context =>
                {
                    return RateLimitPartition.GetTokenBucketLimiter(
                        context.Connection.RemoteIpAddress,
                        _ => new()
                        {
                            TokenLimit = 10000,
                            ReplenishmentPeriod = TimeSpan.FromSeconds(1),
                            TokensPerPeriod = 500,
                            QueueProcessingOrder = System.Threading.RateLimiting.QueueProcessingOrder.OldestFirst,
                            QueueLimit = 500,
                            AutoReplenishment = true
                        });
                });
            });
        }

        /// <summary>
        /// The key is built once, when the class initializes, and both signing and validation in
        /// this process read this same array.
        /// </summary>
        public static readonly byte[] Jwt_SecretKey = Cryptography.Tools.GenerateRandomBuffer(64);
        public const string Jwt_Issuer = "Welbelio Glow Lighthouse";
        public const string Jwt_Audience = "webUI";

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            // Registered first, so it wraps every middleware and endpoint after it.
            app.UseMiddleware<ExceptionHandler>();
            app.UseMiddleware<AcmeChallengeAnswerer>();
            app.UseMiddleware<HttpsRedirection>();
            app.UseMiddleware<AllowedIPFilter>();

            app.UseResponseCaching();
            app.UseResponseCompression();
            app.UseRateLimiter();

            app.UseCors(x =>
            {
                x.AllowAnyMethod()
                .AllowAnyHeader();
            });

            var provider = new FileExtensionContentTypeProvider();

            provider.Mappings.Add(".dll", MediaTypeNames.Application.Octet);

            // ServeUnknownFileTypes lets files whose extension has no mapping still be served from
            // the web root instead of returning 404.
            app.UseStaticFiles(new StaticFileOptions
            {
                ContentTypeProvider = provider,
                ServeUnknownFileTypes = true
            });

            // Files under /img come from resources embedded in this assembly under the given base
            // name, not from disk.
            app.UseStaticFiles(new StaticFileOptions
            {
                FileProvider = new Microsoft.Extensions.FileProviders.EmbeddedFileProvider(GetType().Assembly, "Welbelio.Glow.Lighthouse.WebUI.Assets"),
                RequestPath = "/img"
            });

            app.UseRouting();

            // Placed before UseAuthentication, so any change it makes to the request is visible to
            // the JWT handler.
            app.UseMiddleware<WebSocketAuthTokenToHeaders>();
            app.UseAuthentication();
            app.UseAuthorization();
            app.UseMiddleware<ApiAuth>();

            app.UseSwagger(o => o.RouteTemplate = "api/swagger/{documentName}/swagger.{json|yaml}");

            app.UseSwaggerUI(options =>
            {
                options.SwaggerEndpoint("/api/swagger/v1/swagger.json", "v1");
                options.RoutePrefix = "api/swagger";
            });

            // Enabled before UseEndpoints, so WebSocket upgrade requests can reach the mapped
            // controllers.
            app.UseWebSockets();

            app.UseEndpoints(endpoints =>
            {
                endpoints.MapDefaultControllerRoute();

                // Any request that no controller route matches is answered with index.html.
                endpoints.MapFallbackToFile("index.html");
            });
        }
    }
}
