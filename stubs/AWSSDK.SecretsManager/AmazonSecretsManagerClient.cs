// Stand-in for AWSSDK.SecretsManager's AmazonSecretsManagerClient (the package is not served here
// and AWS Secrets Manager is an outside server). It does not call AWS: its secrets are read from a
// local JSON file, named by the environment variable AWS_SECRETSMANAGER_LOCAL_FILE, else
// ~/.aws/secretsmanager.json. The file is one JSON object: each property is a secret name, and its
// value is the secret string (a JSON string as it is; any other JSON value, such as an object of
// key/value pairs, as its JSON text). The file holds only the current version (AWSCURRENT) of each
// secret. The region given to the client is not used to look up secrets.
using System.Text.Json;
using Amazon.SecretsManager.Model;

namespace Amazon.SecretsManager;

public class AmazonSecretsManagerClient
{
    public const string LocalFileVariable = "AWS_SECRETSMANAGER_LOCAL_FILE";

    public AmazonSecretsManagerClient()
    {
    }

    public AmazonSecretsManagerClient(RegionEndpoint region)
    {
    }

    public async Task<ListSecretsResponse> ListSecretsAsync(ListSecretsRequest request, CancellationToken cancellationToken = default)
    {
        var secrets = await readSecretsAsync(cancellationToken);
        return new ListSecretsResponse
        {
            SecretList = secrets.Keys.Order(StringComparer.Ordinal).Select(name => new SecretListEntry { Name = name }).ToList()
        };
    }

    public async Task<GetSecretValueResponse> GetSecretValueAsync(GetSecretValueRequest request, CancellationToken cancellationToken = default)
    {
        var secrets = await readSecretsAsync(cancellationToken);
        if (request.SecretId is null || !secrets.TryGetValue(request.SecretId, out var value))
            throw new ResourceNotFoundException("Secrets Manager can't find the specified secret.");
        if (request.VersionStage is not null && request.VersionStage != "AWSCURRENT")
            throw new ResourceNotFoundException($"Secrets Manager can't find the specified secret value for staging label: {request.VersionStage}");
        return new GetSecretValueResponse { SecretString = value };
    }

    static string localFilePath()
    {
        var path = Environment.GetEnvironmentVariable(LocalFileVariable);
        if (!string.IsNullOrWhiteSpace(path)) return path;
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".aws", "secretsmanager.json");
    }

    static async Task<Dictionary<string, string>> readSecretsAsync(CancellationToken cancellationToken)
    {
        var path = localFilePath();
        if (!File.Exists(path))
            throw new ResourceNotFoundException($"No local secrets file '{path}' (set {LocalFileVariable})");

        await using var stream = File.OpenRead(path);
        using var doc = await JsonDocument.ParseAsync(stream, cancellationToken: cancellationToken);
        var ret = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var prop in doc.RootElement.EnumerateObject())
        {
            ret[prop.Name] = prop.Value.ValueKind == JsonValueKind.String ? prop.Value.GetString()! : prop.Value.GetRawText();
        }
        return ret;
    }
}
