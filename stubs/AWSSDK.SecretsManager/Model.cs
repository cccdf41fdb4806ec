// Stand-in for the request/response types of AWSSDK.SecretsManager (the package is not served
// here): only the members the tree uses (EntityConfigurationSecretsBuilder.cs). See
// AmazonSecretsManagerClient.cs for where the secrets come from.
using Amazon.Runtime;

namespace Amazon.SecretsManager.Model;

public class ListSecretsRequest
{
}

public class ListSecretsResponse
{
    public List<SecretListEntry> SecretList { get; set; } = new List<SecretListEntry>();
}

public class SecretListEntry
{
    public string Name { get; set; } = string.Empty;
}

public class GetSecretValueRequest
{
    /// <summary>The name of the secret.</summary>
    public string? SecretId { get; set; }
    /// <summary>Only "AWSCURRENT" (or null, the same) is held.</summary>
    public string? VersionStage { get; set; }
}

public class GetSecretValueResponse
{
    public string? SecretString { get; set; }
}

/// <summary>The secret (or the local secrets file) does not exist.</summary>
public class ResourceNotFoundException : AmazonServiceException
{
    public ResourceNotFoundException(string message) : base(message)
    {
    }
}
