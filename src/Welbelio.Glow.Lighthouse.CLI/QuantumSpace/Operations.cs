/*
 * Turns the quantum space commands of the command line tool into requests on the shared main
 * channel and prints the outcome to the console. Every handler first prints help and stops when
 * the whole parameter line is "--help" or "/?", and otherwise takes the quantum space name from
 * the first positional argument. Create builds its request straight from that name and the named
 * options. The other handlers first look up the space's numeric id by name and then send a request
 * carrying only that id and a flag. Each handler then reports a missing reply, a failure with the
 * server's message, or success.
 */
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welbelio.Glow.Lighthouse.CLI.CommandHandlers.QuantumSpace
{
    /// <summary>
    /// Every handler takes the raw parameter line, the positional arguments and the named
    /// arguments, and returns a Task so the caller can await the request to the server.
    /// </summary>
    internal static class Operations
    {
        /// <summary>
        /// Reads Program's field on every access instead of keeping a copy, so a client that
        /// Program replaces later is the one seen here.
        /// </summary>
        static Welbelio.SPChannel.Transport.Sockets.Client client { get { return Program.client; } }
        /// <summary>
        /// Every request in this class goes out through this channel, and it is read from Program
        /// each time, just like the client.
        /// </summary>
        static Welbelio.SPChannel.Channels.AsyncChannelBase mainChannel { get { return Program.mainChannel; } }

        /// <summary>
        /// Sends a create request built from the name, Type, EnvironmentName, Domains and
        /// GenerateDevCert. It needs no id lookup, because the space does not exist yet.
        /// </summary>
        internal static async System.Threading.Tasks.Task Create(string? param_line, List<string> param, Dictionary<string, string> named_param)
        {
            // The whole raw line must equal one of the two tokens exactly, so help mixed with
            // other arguments is not treated as a help request.
            if (param_line == "--help" || param_line == "/?")
            {
                Console.WriteLine("Command Description : Create a new quantum space.");
                Console.WriteLine("Command Arguments : <qSpaceName> [-Type:string] [-EnvironmentName:string]  [-Domains:string] [-GenerateDevCert]");
                Console.WriteLine("");
                Console.WriteLine("Arguments :");
                Console.WriteLine("   - Type : the type of qspace to create. Values are \'Development\' or \'Production\' (defaults to Development)");
                Console.WriteLine("   - Domains : the domains to bind for the new quantum space (comma-separated)");
                Console.WriteLine("   - GenerateDevCert : generate a self-signed dev certificate, for applied domain (if specified)");

                return ;
            }

            // The null-conditional Trim keeps a missing argument as null, so the blank check below
            // rejects both a missing name and an all-space name.
            var qSpaceName = param.TryGetOrDefault(0)?.Trim();

            if (string.IsNullOrWhiteSpace(qSpaceName))
            {
                Console.WriteLine("*** ERROR : Invalid quantum space name");
                return ;
            }

            // When Type is not given, this stays at Development, and that value is what gets sent.
            QuantumSpaceTypes qSpaceType = QuantumSpaceTypes.Development;
            // This looks up the key in lowercase, while the other options use mixed case, so
            // whether "-Type" is found depends on the comparer named_param was built with.
            bool typeSpecified = named_param.TryGetValue("type", out var typeStr);
            // Enum.TryParse without an ignoreCase argument is case-sensitive. "Production" parses,
            // but "production" fails, prints the error and ends the command before anything is
            // sent.
            if (typeSpecified && !Enum.TryParse(typeStr, out qSpaceType))
            {
                Console.WriteLine("*** ERROR : Invalid quantum space type! Allowed values are 'Development' or 'Production'.");
                return;
            }

            // These values go into the request as they come back, so an option that was not given
            // is passed on unchanged rather than replaced with a default.
            string envName = named_param.TryGetOrDefault("EnvironmentName").TrimOrNull();
            string domains = named_param.TryGetOrDefault("Domains").TrimOrNull();

            // Only the key's presence counts. Its value is never read, so "-GenerateDevCert:false"
            // still turns certificate generation on.
            bool generateDevCertWhenAppliedDomains = named_param.ContainsKey("GenerateDevCert");

            var req = new qSpaceManagement.Create.Request()
            {
                qSpaceName = qSpaceName,
                Type = qSpaceType,
                EnvironmentName = envName,
                GenerateDevCertificates = generateDevCertWhenAppliedDomains
            };
            // When Domains is missing or blank, req.Domains keeps whatever default the request
            // type gives it, and no empty map is created.
            if (!string.IsNullOrWhiteSpace(domains))
            {
                req.Domains = new();
                // The split drops empty parts and trims each entry. For example, "a.com, ,b.com "
                // gives "a.com" and "b.com", since the part holding only a space is trimmed to
                // nothing and removed.
                foreach (var dom in domains.Split(",", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    // Setting through the indexer overwrites instead of throwing, so "a.com,a.com"
                    // leaves one entry, where Add would fail on the repeated key.
                    req.Domains[dom] = new();
                }
            }

            Console.WriteLine("Creating Quantum Space...");
            // With ConfigureAwait(false), the code after the await may run on a thread pool
            // thread. The rest of the method only writes to the console, so it does not need the
            // original context.
            var response = await mainChannel.SendRequestAsync<qSpaceManagement.Create.Response>(req).ConfigureAwait(false);

            // A null response is treated as no reply at all, which is kept apart from a reply that
            // reports failure.
            if (response == null)
            {
                Console.WriteLine("*** ERROR : Could not get reply from server!");
            }
            else
            {
                if (response.IsSuccess == false)
                {
                    // When Message is null, the null-conditional gives null and the string joining
                    // treats it as empty, so only the fixed error text is printed.
                    Console.WriteLine("*** ERROR : Could not create quantum space! " + response.Message?.WrapIfNotNull("( ", " )"));
                }
                else
                {
                    Console.WriteLine("Quantum space created successfully!");
                }
            }
        }

        /// <summary>
        /// Removes a quantum space by resolving its name to an id and then sending a delete request
        /// for that id.
        /// </summary>
        internal static async System.Threading.Tasks.Task Delete(string? param_line, List<string> param, Dictionary<string, string> named_param)
        {
            if (param_line == "--help" || param_line == "/?")
            {
                Console.WriteLine("Command Description : Delete a quantum space.");
                Console.WriteLine("Command Arguments : <qSpaceName>");
                return;
            }

            var qSpaceName = param.TryGetOrDefault(0)?.Trim();

            if (string.IsNullOrWhiteSpace(qSpaceName))
            {
                Console.WriteLine("*** ERROR : Invalid quantum space name");
                return;
            }

            // The name is turned into an id before the request is built, because the delete
            // request carries only the id.
            long qSpaceId = await Helpers.GetQuantumSpaceId(qSpaceName);

            qSpaceManagement.Delete.Request req = new qSpaceManagement.Delete.Request() { qSpaceId = qSpaceId };
            Console.WriteLine("Deleting Quantum Space...");
            var response = await mainChannel.SendRequestAsync<qSpaceManagement.Delete.Response>(req).ConfigureAwait(false);

            if (response == null)
            {
                Console.WriteLine("*** ERROR : Could not get reply from server!");
            }
            else
            {
                if (response.IsSuccess == false)
                {
                    Console.WriteLine("*** ERROR : Could not delete quantum space! " + response.Message?.WrapIfNotNull("( ", " )"));
                }
                else
                {
                    Console.WriteLine("Quantum space deleted successfully!");
                }
            }
        }

        /// <summary>
        /// Enable and Disable share one body and differ only in the flag they pass on.
        /// </summary>
        internal static Task Enable(string? param_line, List<string> param, Dictionary<string, string> named_param) => _SetEnableDisable(true, param_line, param, named_param);
        internal static Task Disable(string? param_line, List<string> param, Dictionary<string, string> named_param) => _SetEnableDisable(false, param_line, param, named_param);
        /// <summary>
        /// Sends the enabled state for the space. SetEnable decides the help wording, the request's
        /// IsEnabled value and the success message.
        /// </summary>
        static async Task _SetEnableDisable(bool SetEnable, string? param_line, List<string> param, Dictionary<string, string> named_param)
        {
            if (param_line == "--help" || param_line == "/?")
            {
                Console.WriteLine("Command Description : " + (SetEnable ? "Enable" : "Disable") + " a quantum space.");
                Console.WriteLine("Command Arguments : <qSpaceName>");
                return;
            }

            // Joined with "d" in the success message, this gives "enabled" or "disabled".
            string actionStr = (SetEnable ? "enable" : "disable");

            var qSpaceName = param.TryGetOrDefault(0)?.Trim();

            if (string.IsNullOrWhiteSpace(qSpaceName))
            {
                Console.WriteLine("*** ERROR : Invalid quantum space name");
                return;
            }

            long qSpaceId = await Helpers.GetQuantumSpaceId(qSpaceName);

            qSpaceManagement.SetEnabled.Request req = new qSpaceManagement.SetEnabled.Request() { qSpaceId = qSpaceId, IsEnabled = SetEnable };
            Console.WriteLine("Applying Quantum Space changes...");
            var response = await mainChannel.SendRequestAsync<qSpaceManagement.SetEnabled.Response>(req).ConfigureAwait(false);

            if (response == null)
            {
                Console.WriteLine("*** ERROR : Could not get reply from server!");
            }
            else
            {
                if (response.IsSuccess == false)
                {
                    Console.WriteLine("*** ERROR : Could not apply changes! " + response.Message?.WrapIfNotNull("( ", " )"));
                }
                else
                {
                    Console.WriteLine($"Quantum space {actionStr}d successfully!");
                }
            }
        }

        /// <summary>
        /// Both maintenance commands go through one body, with true entering maintenance mode and
        /// false leaving it.
        /// </summary>
        internal static Task MaintenanceEnable(string? param_line, List<string> param, Dictionary<string, string> named_param) => _SetMaintenanceEnableDisable(true, param_line, param, named_param);
        internal static Task MaintenanceDisable(string? param_line, List<string> param, Dictionary<string, string> named_param) => _SetMaintenanceEnableDisable(false, param_line, param, named_param);
        /// <summary>
        /// The help text says "Enter" or "Exit", while the success message is built from
        /// "enable"/"disable" plus "d".
        /// </summary>
        static async Task _SetMaintenanceEnableDisable(bool SetEnable, string? param_line, List<string> param, Dictionary<string, string> named_param)
        {
            if (param_line == "--help" || param_line == "/?")
            {
                Console.WriteLine("Command Description : " + (SetEnable ? "Enter" : "Exit") + " maintenance mode for a quantum space.");
                Console.WriteLine("Command Arguments : <qSpaceName>");
                return;
            }

            string actionStr = (SetEnable ? "enable" : "disable");

            var qSpaceName = param.TryGetOrDefault(0)?.Trim();

            if (string.IsNullOrWhiteSpace(qSpaceName))
            {
                Console.WriteLine("*** ERROR : Invalid quantum space name");
                return;
            }

            long qSpaceId = await Helpers.GetQuantumSpaceId(qSpaceName);

            // IsInMaintenance takes the flag directly, so calling MaintenanceDisable sends false.
            qSpaceManagement.SetMaintenance.Request req = new qSpaceManagement.SetMaintenance.Request() { qSpaceId = qSpaceId, IsInMaintenance = SetEnable };
            Console.WriteLine("Applying Quantum Space changes...");
            var response = await mainChannel.SendRequestAsync<qSpaceManagement.SetMaintenance.Response>(req).ConfigureAwait(false);

            if (response == null)
            {
                Console.WriteLine("*** ERROR : Could not get reply from server!");
            }
            else
            {
                if (response.IsSuccess == false)
                {
                    Console.WriteLine("*** ERROR : Could not apply changes! " + response.Message?.WrapIfNotNull("( ", " )"));
                }
                else
                {
                    Console.WriteLine($"Quantum space maintenance mode {actionStr}d successfully!");
                }
            }
        }

        /// <summary>
        /// Both deployment commands share one body, and the flag is passed on unchanged as
        /// AllowDeployments.
        /// </summary>
        internal static Task DeploymentsEnable(string? param_line, List<string> param, Dictionary<string, string> named_param) => _SetDeploymentsnableDisable(true, param_line, param, named_param);
        internal static Task DeploymentsDisable(string? param_line, List<string> param, Dictionary<string, string> named_param) => _SetDeploymentsnableDisable(false, param_line, param, named_param);
        /// <summary>
        /// Same flow as the enable and maintenance handlers: help, name check, id lookup, send,
        /// then report.
        /// </summary>
        static async Task _SetDeploymentsnableDisable(bool SetEnable, string? param_line, List<string> param, Dictionary<string, string> named_param)
        {
            if (param_line == "--help" || param_line == "/?")
            {
                Console.WriteLine("Command Description : " + (SetEnable ? "Enable" : "Disable") + " deployments on a quantum space.");
                Console.WriteLine("Command Arguments : <qSpaceName>");
                return;
            }

            string actionStr = (SetEnable ? "enable" : "disable");

            var qSpaceName = param.TryGetOrDefault(0)?.Trim();

            if (string.IsNullOrWhiteSpace(qSpaceName))
            {
                Console.WriteLine("*** ERROR : Invalid quantum space name");
                return;
            }

            long qSpaceId = await Helpers.GetQuantumSpaceId(qSpaceName);

            // AllowDeployments mirrors SetEnable, so DeploymentsDisable sends false and the
            // success line then reads "deployments disabled".
            qSpaceManagement.SetDeployments.Request req = new qSpaceManagement.SetDeployments.Request() { qSpaceId = qSpaceId, AllowDeployments = SetEnable };
            Console.WriteLine("Applying Quantum Space changes...");
            var response = await mainChannel.SendRequestAsync<qSpaceManagement.SetDeployments.Response>(req).ConfigureAwait(false);

            if (response == null)
            {
                Console.WriteLine("*** ERROR : Could not get reply from server!");
            }
            else
            {
                if (response.IsSuccess == false)
                {
                    Console.WriteLine("*** ERROR : Could not apply changes! " + response.Message?.WrapIfNotNull("( ", " )"));
                }
                else
                {
                    Console.WriteLine($"Quantum space deployments {actionStr}d successfully!");
                }
            }
        }
    }
}
