/*
 * Handles three console commands that create, list and delete service auth keys of a quantum
 * space. Each handler prints help text when the whole parameter line is "--help" or "/?", reads
 * positional arguments from param, and resolves the space name to an id through Helpers. It then
 * opens a separate channel for that space and sends one request on it. The reply is reported in
 * one of three ways: no reply, failure with an optional message, or success. The channel is
 * disposed in a finally block, so it is released whether the request succeeds, fails or throws.
 */
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Lighthouse.CLI.CommandHandlers.QuantumSpace;

static class ServiceAuthKeys
{
    static Welbelio.SPChannel.Transport.Sockets.Client client => Program.client;
    static AsyncChannelBase mainChannel => Program.mainChannel;

    /// <summary>
    /// Takes three positional arguments in order: space name, key name and service name.
    /// named_param is not read.
    /// </summary>
    internal static async Task Add(string param_line, List<string> param, Dictionary<string, string> named_param)
    {
        if (param_line == "--help" || param_line == "/?")
        {
            Console.WriteLine($"Command Description : Create a new Service AuthKey for a Quantum Space.");
            Console.WriteLine($"Command Arguments : <qSpaceName> <keyName> <serviceName>");
            return;
        }

        // Each argument is trimmed, so "  prod  " is used as "prod". A null or whitespace-only
        // value ends the command before any request is built.
        string? qSpaceName = param.TryGetOrDefault(0, null)?.Trim();
        if (string.IsNullOrWhiteSpace(qSpaceName))
        {
            Console.WriteLine($"*** ERROR : Invalid quantum space name");
            return;
        }

        // The space id is resolved before the key and service names are checked, so the lookup
        // still runs when one of those arguments is missing.
        long qSpaceId = await Helpers.GetQuantumSpaceId(qSpaceName);

        string? keyName = param.TryGetOrDefault(1, null)?.Trim();
        if (string.IsNullOrWhiteSpace(keyName))
        {
            Console.WriteLine($"*** ERROR : Invalid key name");
            return;
        }

        string? serviceName = param.TryGetOrDefault(2, null)?.Trim();
        if (string.IsNullOrWhiteSpace(serviceName))
        {
            Console.WriteLine($"*** ERROR : Invalid service name");
            return;
        }

        // The channel is opened only after every argument has passed its check, so bad input never
        // opens one.
        AsyncChannel qSpaceChannel = await Helpers.OpenQuantumSpaceChannel(qSpaceId);
        try
        {
            Console.WriteLine($"Applying Quantum Space changes...");

            API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Add.Request request = new() { KeyName = keyName, ServiceName = serviceName };

            // Awaits one reply typed as the Add response. A null result is reported as no reply
            // from the server, separately from a reply that reports failure.
            API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Add.Response? response = await qSpaceChannel.SendRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Add.Response>(request).ConfigureAwait(false);
            if (response is null)
                Console.WriteLine($"*** ERROR : Could not get reply from server!");
            else if (!response.IsSuccess)
                Console.WriteLine($"*** ERROR : Could not apply changes! {response.Message?.WrapIfNotNull("( ", " )")}");
            else
            {
                Console.WriteLine($"Quantum space changes applied successfully!");
                // The key returned by the server is printed only in this success branch.
                Console.WriteLine($"Service AuthKey : {response.Key}");
            }
        }
        finally
        {
            // Because of the finally block, the channel is disposed even when SendRequestAsync
            // throws.
            if (qSpaceChannel is not null)
                await qSpaceChannel.DisposeAsync();
        }
    }

    /// <summary>
    /// Uses only the space name from the first argument and sends a List request that carries no
    /// fields.
    /// </summary>
    internal static async Task List(string param_line, List<string> param, Dictionary<string, string> named_param)
    {
        if (param_line == "--help" || param_line == "/?")
        {
            Console.WriteLine($"Command Description : List Service AuthKeys for a Quantum Space.");
            Console.WriteLine($"Command Arguments : ");
            return;
        }

        string? qSpaceName = param.TryGetOrDefault(0, null)?.Trim();
        if (string.IsNullOrWhiteSpace(qSpaceName))
        {
            Console.WriteLine($"*** ERROR : Invalid quantum space name");
            return;
        }

        long qSpaceId = await Helpers.GetQuantumSpaceId(qSpaceName);

        AsyncChannel qSpaceChannel = await Helpers.OpenQuantumSpaceChannel(qSpaceId);
        try
        {
            Console.WriteLine($"Applying Quantum Space changes...");

            API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.List.Request request = new();

            // On success, the AuthKeys collection is printed as one JSON string produced by
            // ToJSON, with no further formatting.
            API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.List.Response? response = await qSpaceChannel.SendRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.List.Response>(request).ConfigureAwait(false);
            if (response is null)
                Console.WriteLine($"*** ERROR : Could not get reply from server!");
            else if (!response.IsSuccess)
                Console.WriteLine($"*** ERROR : Could not apply changes! {response.Message?.WrapIfNotNull("( ", " )")}");
            else
                Console.WriteLine($"{response.AuthKeys.ToJSON()}");
        }
        finally
        {
            if (qSpaceChannel is not null)
                await qSpaceChannel.DisposeAsync();
        }
    }

    /// <summary>
    /// Takes the space name and then a numeric key id, rather than the key name used by Add.
    /// </summary>
    internal static async Task Delete(string param_line, List<string> param, Dictionary<string, string> named_param)
    {
        if (param_line == "--help" || param_line == "/?")
        {
            Console.WriteLine($"Command Description : Delete a Service AuthKey from a Quantum Space.");
            Console.WriteLine($"Command Arguments : <qSpaceName> <keyId>");
            return;
        }

        string? qSpaceName = param.TryGetOrDefault(0, null)?.Trim();
        if (string.IsNullOrWhiteSpace(qSpaceName))
        {
            Console.WriteLine($"*** ERROR : Invalid quantum space name");
            return;
        }

        long qSpaceId = await Helpers.GetQuantumSpaceId(qSpaceName);

        // A missing second argument falls through the ?? to 0, and the check below rejects 0. The
        // server is therefore never sent key id 0, whatever the parse returns.
        long keyId = param.TryGetOrDefault(1, null)?.Trim().ParseToInt64() ?? 0;
        if (keyId == 0)
        {
            Console.WriteLine($"*** ERROR : Invalid key id");
            return;
        }

        AsyncChannel qSpaceChannel = await Helpers.OpenQuantumSpaceChannel(qSpaceId);
        try
        {
            Console.WriteLine($"Applying Quantum Space changes...");

            // The key is identified only by its id; no name or service is sent.
            API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Delete.Request request = new() { KeyId = keyId };

            API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Delete.Response? response = await qSpaceChannel.SendRequestAsync<API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Delete.Response>(request).ConfigureAwait(false);
            if (response is null)
                Console.WriteLine($"*** ERROR : Could not get reply from server!");
            else if (!response.IsSuccess)
                Console.WriteLine($"*** ERROR : Could not apply changes! {response.Message?.WrapIfNotNull("( ", " )")}");
            else
                Console.WriteLine($"Quantum space changes applied successfully!");
        }
        finally
        {
            // As in the other handlers, disposal runs however the request ends.
            if (qSpaceChannel is not null)
                await qSpaceChannel.DisposeAsync();
        }
    }
}
