/*
 * Fills the caller's secretsDataSet from AWS Secrets Manager or Azure Key Vault, then rebuilds
 * configBuilder and binds the result to TConfigs. The provider settings choose the secret names:
 * SecretName first, then SecretNames, otherwise every listed secret that passes the Prefix check.
 * Each stored key goes through RemoveSecretPrefix so it can serve as a configuration path. The
 * dictionary is filled before Build() runs. When no provider is set, the configs passed in are
 * returned untouched and nothing is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Amazon;
using Amazon.SecretsManager;
using Amazon.SecretsManager.Model;
using Azure.Identity;
using Azure.Security.KeyVault.Secrets;
using Microsoft.Extensions.Configuration;
using Welbelio.Glow.API.Internal;





namespace Welbelio.Glow.Base.Entities;
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public static class EntityConfigurationSecretsBuilder
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public static async Task<TConfigs?> LoadSecrets<TConfigs>(TConfigs? configs, ConfigurationBuilder configBuilder, SecretsProviderInfo? secretProviderConfig, Dictionary<string, string?> secretsDataSet) where TConfigs : new()
	{
		// A null secretProviderConfig counts as None, so the dereferences marked with ! below are
		// reached only when a config object exists.
		var secretsProviderName = secretProviderConfig?.Provider ?? SecretsProviders.None;
	
		if (secretsProviderName!=SecretsProviders.None)
		{
			try
			{
				if (secretsProviderName==SecretsProviders.AWS)
				{
					System.Console.WriteLine("Loading configs from AWS Secrets Manager...");
					
					
					// A blank Region leaves the AWS SDK to resolve the region from its own default
					// settings.
					var client = !String.IsNullOrWhiteSpace(secretProviderConfig!.Region) 
						? new AmazonSecretsManagerClient(RegionEndpoint.GetBySystemName(secretProviderConfig!.Region))
						: new AmazonSecretsManagerClient()
					; 
					
					List<string> secretNames = [];
					if (!String.IsNullOrWhiteSpace(secretProviderConfig!.SecretName))
					{
						// Load specific secret
						secretNames.Add(secretProviderConfig!.SecretName!);
					}
					else if (secretProviderConfig!.SecretNames != null && secretProviderConfig!.SecretNames.Count > 0)
					{
						// Load specific secret
						secretNames.AddFromSource(secretProviderConfig!.SecretNames!);
					}
					else
					{
						System.Console.WriteLine("  Listing secrets...");
						var secretList = await client.ListSecretsAsync(new ListSecretsRequest());
						foreach (var item in secretList.SecretList)
						{
							if(item.Name.StartsWith(secretProviderConfig!.Prefix ?? String.Empty, true))
							{
								secretNames.Add(item.Name);
							}
						}
					}

					// Trims every name and drops any that end up null, so blank entries in
					// SecretNames are never requested.
					secretNames = secretNames.Select(s=>s.TrimOrNull()).WhereNotNull().ToList();

					System.Console.WriteLine($"  Loading {secretNames.Count} secrets...");

					foreach (var secretIdOrName in secretNames)
					{
						var request = new GetSecretValueRequest
						{
							SecretId = secretIdOrName,
							VersionStage = "AWSCURRENT" // VersionStage defaults to AWSCURRENT if unspecified.
						};

						var result = await client.GetSecretValueAsync(request);
						if (result == null)
						{
							throw new Exception("Could not load secret from AWS Secrets Manager provider (null response)");
						}


						// Decrypts secret using the associated KMS key.
						secretsDataSet[RemoveSecretPrefix(secretIdOrName, secretProviderConfig)] = result.SecretString;

						// For a JSON object such as {"Db__Host":"x"}, each pair is also stored,
						// here as "Db:Host". Keys are written in order, so a later secret or pair
						// with the same key replaces an earlier one.
						var parsedSecrets = result.SecretString?.FromJSON<Dictionary<string, string?>>(false);
						if (parsedSecrets != null)
						{
							foreach (var secret in parsedSecrets)
							{
								if (!String.IsNullOrWhiteSpace(secret.Key))
								{
									secretsDataSet[RemoveSecretPrefix(secret.Key.Trim(), secretProviderConfig)] = secret.Value;
								}
							}
						}
					}
				}
				else if (secretsProviderName == SecretsProviders.Azure)
				{
					System.Console.WriteLine("Loading configs from Azure KeyVault...");
					
					if (string.IsNullOrWhiteSpace(secretProviderConfig!.KeyVault))
					{
						throw new Exception("No KeyVault name specified for Azure KeyVault provider");
					}

					var keyVaultEndpoint = "https://" + (secretProviderConfig!.KeyVault!).Trim() + ".vault.azure.net";

					var client = new SecretClient(new Uri(keyVaultEndpoint), new DefaultAzureCredential());

					List<string> secretNames = [];
					if (!String.IsNullOrWhiteSpace(secretProviderConfig!.SecretName))
					{
						// Load specific secret
						secretNames.Add(secretProviderConfig!.SecretName!);
					}
					else if (secretProviderConfig!.SecretNames != null && secretProviderConfig!.SecretNames.Count > 0)
					{
						// Load specific secret
						secretNames.AddFromSource(secretProviderConfig!.SecretNames!);
					}
					else
					{
						System.Console.WriteLine("  Listing secrets...");
						await foreach (var item in client.GetPropertiesOfSecretsAsync())
						{
							if(item.Name.StartsWith(secretProviderConfig!.Prefix ?? String.Empty, true))
							{
								secretNames.Add(item.Name);
							}
						}
					}
					
					secretNames = secretNames.Select(s=>s.TrimOrNull()).WhereNotNull().ToList();

					System.Console.WriteLine($"  Loading {secretNames.Count} secrets...");

					
					foreach (var secretName in secretNames)
					{
						var res = await client.GetSecretAsync(secretName);
						var resSecret = res?.Value;
						if (resSecret == null)
						{
							throw new Exception("Could not load secret from Azure KeyVault provider (null response)");
						}

						// Azure values are stored only as whole strings; unlike the AWS branch,
						// there is no JSON expansion.
						secretsDataSet[RemoveSecretPrefix(secretName, secretProviderConfig)] = resSecret.Value;
					}
				}
				else
				{
					DebugEx.Assert("Should not be here!");
				}

			}
			catch (Exception ex)
			{
				System.Console.WriteLine("Failed to load secret from provider : "+ex.Message);
				DebugEx.Assert(ex, "Failed to load secret from provider!");
				// After logging and asserting, the method waits ten seconds and then rethrows the
				// original exception, so the caller still sees the failure.
				await Task.Delay(10*1000);
				throw;
			}

			// We need to reconfigure the configuration with the new secrets
			configs = configBuilder.Build().Get<TConfigs>() ?? new TConfigs();

			System.Console.WriteLine("Configs loaded from Secrets Provider successfully.");
		}
		
		return configs;
	}


	/// <summary>
	/// Both "--" and "__" become ":", the section separator of Microsoft.Extensions.Configuration,
	/// so "Db--Host" and "Db__Host" both map to "Db:Host". A null config throws here, because s is
	/// dereferenced without a check.
	/// </summary>
	static String RemoveSecretPrefix(String key, SecretsProviderInfo? s)
	{
		return key.RemoveStart(s!.Prefix ?? String.Empty, false)
			.Replace("--", ":")
			.Replace("__", ":")
			.Trim();
	}

}
