/*
 * Contract for a service that yields its database context objects from a string argument array and
 * registers its services into a collection using configuration.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Welbelio.Glow.SDK.Firefly.Helpers;

namespace Welbelio.Glow.SDK.Firefly.EfCoreHelperExtensions {
    public interface IFireflyServiceEfCoreExtensions {
		IEnumerable<object> GetDBContextsFromService(string[] args);
		void InjectServices(IConfiguration configurations, IServiceCollection services);
	}
}
