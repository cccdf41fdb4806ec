using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Extensions.Configuration;

namespace Welbelio.Glow;

/// <summary>
/// Docker secrets as configuration: each file in /run/secrets whose name starts with the prefix
/// (any case) gives one value, like AddEnvironmentVariables(prefix): the prefix is removed and "__"
/// separates sections, e.g. /run/secrets/LIGHTHOUSE_Database__Host gives "Database:Host". The value
/// is the file's text without its trailing line break. Without the folder nothing is added.
/// </summary>
public static class DockerSecretConfigurationExtensions
{
	public const string SecretsPath = "/run/secrets";

	public static IConfigurationBuilder AddDockerSecret(this IConfigurationBuilder configBuilder, string prefix)
	{
		var data = new Dictionary<string, string?>(StringComparer.OrdinalIgnoreCase);
		if (Directory.Exists(SecretsPath))
		{
			foreach (var file in Directory.GetFiles(SecretsPath))
			{
				var name = Path.GetFileName(file);
				if (!name.StartsWith(prefix ?? String.Empty, StringComparison.OrdinalIgnoreCase))
					continue;
				var key = name.Substring((prefix ?? String.Empty).Length).Replace("__", ConfigurationPath.KeyDelimiter);
				if (key.Length == 0)
					continue;
				data[key] = File.ReadAllText(file).TrimEnd('\r', '\n');
			}
		}
		return configBuilder.AddInMemoryCollection(data);
	}
}
