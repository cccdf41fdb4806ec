using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Http.Features;

namespace Welbelio.Glow.SDK.Firefly.AspHost
{
    /// <summary>
    /// The ASP.NET Core application the server was started with, without its context type, so the
    /// server can keep it in one field.
    /// </summary>
    internal abstract class HttpApplicationWrapper
    {
        public abstract HttpApplicationContext CreateContext(IFeatureCollection features);
    }

    /// <summary>
    /// One request of the application: ProcessRequestAsync runs the pipeline, Dispose hands the
    /// context back to the application with the exception the pipeline ended with, if any.
    /// </summary>
    internal abstract class HttpApplicationContext : IDisposable
    {
        public abstract Task ProcessRequestAsync();
        public abstract void Dispose();
    }

    internal sealed class HttpApplicationWrapper<TContext> : HttpApplicationWrapper where TContext : notnull
    {
        private readonly IHttpApplication<TContext> application;

        public HttpApplicationWrapper(IHttpApplication<TContext> application)
        {
            this.application = application;
        }

        public override HttpApplicationContext CreateContext(IFeatureCollection features)
        {
            return new Context(application, application.CreateContext(features));
        }

        private sealed class Context : HttpApplicationContext
        {
            private readonly IHttpApplication<TContext> application;
            private readonly TContext context;
            private Exception? exception;

            public Context(IHttpApplication<TContext> application, TContext context)
            {
                this.application = application;
                this.context = context;
            }

            public override async Task ProcessRequestAsync()
            {
                try
                {
                    await application.ProcessRequestAsync(context);
                }
                catch (Exception ex)
                {
                    exception = ex;
                    throw;
                }
            }

            public override void Dispose()
            {
                application.DisposeContext(context, exception);
            }
        }
    }
}
