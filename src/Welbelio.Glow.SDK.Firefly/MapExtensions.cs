using Microsoft.Extensions.Primitives;
using System;

namespace Welbelio.Glow.SDK.Firefly {
    public static class MapExtensions {
        /// <summary>
        /// Branches the request pipeline based on matches of the given request path. If the request path starts with
        /// the given path, the branch is executed.
        /// </summary>
        /// <param name="app">The <see cref="IGlowApplicationBuilder"/> instance.</param>
        /// <param name="pathMatch">The request path to match.</param>
        /// <param name="configuration">Branch to take for positive path matches.</param>
        /// <returns>The <see cref="IGlowApplicationBuilder"/> instance.</returns>
        public static IGlowApplicationBuilder Map(this IGlowApplicationBuilder app, string pathMatch, Action<IGlowApplicationBuilder> configuration) {
            // Strips the matched segment from the path, the same as calling the overload with
            // preserveMatchedPathSegment set to false.
            return Map(app, pathMatch, false, configuration);
        }

        /// <summary>
        /// Branches the request pipeline based on matches of the given request path. If the request path starts with
        /// the given path, the branch is executed.
        /// </summary>
        /// <param name="app">The <see cref="IGlowApplicationBuilder"/> instance.</param>
        /// <param name="pathMatch">The request path to match.</param>
        /// <param name="preserveMatchedPathSegment">if false, the matched path is stripped from the Request.Path before the branch is executed, and restored when the method returns.</param>
        /// <param name="configuration">Branch to take for positive path matches.</param>
        /// <returns>The <see cref="IGlowApplicationBuilder"/> instance.</returns>
        public static IGlowApplicationBuilder Map(this IGlowApplicationBuilder app, string pathMatch, bool preserveMatchedPathSegment, Action<IGlowApplicationBuilder> configuration) {
            // Arguments are validated before the branch is built, so configuration never runs with
            // a null argument.
            if (app is null) {
                throw new ArgumentNullException(nameof(app));
            }
            if (configuration is null) {
                throw new ArgumentNullException(nameof(configuration));
            }
            if (pathMatch is null) {
                throw new ArgumentNullException(nameof(pathMatch));
            }

            // The branch is built once here, when the pipeline is configured, not on each request;
            // changes to branchBuilder after Build have no effect.
            var branchBuilder = app.New();
            configuration(branchBuilder);
            var branch = branchBuilder.Build();

            var options = new Middleware.MapOptions {
                Branch = branch,
                PathMatch = pathMatch,
                PreserveMatchedPathSegment = preserveMatchedPathSegment
            };
            // The options object carries the prebuilt branch into the middleware.
            return app.UseMiddleware<Middleware.MapMiddleware, Middleware.MapOptions>(options);
        }
    }
}
