/*
 * Interactive console command handlers that manage Lighthouse users: remove, create, enable or
 * disable, reset a password, list users, and add an SSH key for the current user. Each command
 * answers "--help" or "/?" with a short usage text and returns. Otherwise it takes values from its
 * positional arguments or prompts for them through Registry.ReadLine, builds one request message,
 * and sends it over the shared main channel at high priority. It then reports either success or
 * the server's message. Add is a multi-step wizard that also asks the server for the role list
 * before sending. A null read at a required prompt ends the command without sending anything.
 */
namespace Welbelio.Glow.Lighthouse.CLI.CommandHandlers
{
    using System.Collections.Frozen;
    using System.Threading.Tasks;

    using Welbelio.Cryptography;
    using Welbelio.Glow.API.Internal.Lighthouse;
    using Welbelio.SPChannel;
    using Welbelio.SPChannel.Channels;

    using Add = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.AuthKey.Add;
    using Create = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Create;
    using Delete = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Delete;
    using EnableDisable = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.EnableDisable;
    using List = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.List;
    using ListRoles = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.ListRoles;
    using ResetPassword = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.ResetPassword;

    /// <summary>
    /// Stateless holder of command handlers; every handler has the same (param_line, param,
    /// named_param) signature, and named_param is not read by any of them.
    /// </summary>
    internal static class User
    {
        static Welbelio.SPChannel.Transport.Sockets.Client client { get => Program.client; }
        /// <summary>
        /// Channel owned by Program and shared by all handlers; every request in this class is sent
        /// through it with MessagePriority.HighPriority, so it must be connected before any handler
        /// runs.
        /// </summary>
        static Welbelio.SPChannel.Channels.AsyncChannelBase mainChannel { get => Program.mainChannel; }

        /// <summary>
        /// These are the characters allowed in the allowed-IP answer: the shared hostname/IP set
        /// plus ',' so that several addresses can be given as a comma-separated list, and '*' for all.
        /// </summary>
        static readonly FrozenSet<char> CharacterSet_allowedIP = new HashSet<char>(Extensions.CharacterSet_HostnameOrIP.Concat([',', '*']))
                                                                .ToFrozenSet();


        /// <summary>
        /// Deletes a user by name, using the first positional argument when present and a prompt
        /// otherwise; a blank or missing answer aborts before anything is sent.
        /// </summary>
        internal static async Task Remove(string? param_line, List<string> param, Dictionary<string, string> named_param)
        {
            if (param_line == "--help" || param_line == "/?")
            {
                Console.WriteLine("Command Description : Remove/Delete a user");
                Console.WriteLine("Command Arguments : <username>");
                return;
            }

            // Get username
            string? username = param.TryGetOrDefault(0)?.Trim();
            // A whitespace-only argument trims to an empty string, so it falls through to the
            // prompt just like a missing one.
            if (string.IsNullOrWhiteSpace(username))
            {
                Console.Write("Username : ");
                username = Registry.ReadLine()?.TrimOrNull();
                if (string.IsNullOrWhiteSpace(username))
                {
                    Console.WriteLine("*** ERROR : Invalid username");
                    return;
                }
            }


            Console.WriteLine("Removing user...");
            Delete.Request request = new Delete.Request()
            {
                UserName = username
            };

            // A null response means no reply came back; a reply with IsSuccess false carries the
            // server's reason in Message, which is shown in parentheses only when it is not null.
            Delete.Response? response = await mainChannel.SendRequestAsync<Delete.Response>(
                Request: request,
                priority: MessagePriority.HighPriority).ConfigureAwait(false);

            if (response is null)
            {
                Console.WriteLine("*** ERROR : Could not get reply from server!");
                return;
            }

            if (!response.IsSuccess)
            {
                Console.WriteLine("*** ERROR : Could not remove user! " + response.Message?.WrapIfNotNull("( ", " )"));
                return;
            }

            Console.WriteLine("User removed successfully!");
        }


        /// <summary>
        /// Creates a user step by step: username, authentication mode, then the matching
        /// credential, role, name, email, optional description and allowed IP. It sends a single
        /// Create request only after every step has a value, so aborting at any prompt leaves the
        /// server untouched.
        /// </summary>
        internal static async Task Add(string? param_line, List<string> param, Dictionary<string, string> named_param)
        {
            if (param_line == "--help" || param_line == "/?")
            {
                Console.WriteLine("Command Description : Create/Add a new user");
                Console.WriteLine("Command Arguments : <username>");
                return;
            }

            // Get username
            string? username = param.TryGetOrDefault(0)?.Trim();
            if (string.IsNullOrWhiteSpace(username))
            {
                Console.Write("Username : ");
                username = Registry.ReadLine()?.TrimOrNull();
                if (string.IsNullOrWhiteSpace(username))
                {
                    Console.WriteLine("*** ERROR : Invalid username");
                    return;
                }
            }

            // Only Add enforces this minimum: "a" is rejected, "ab" is accepted; Remove,
            // EnableDisable and ResetPassword send any non-blank name.
            if (username.Length < 2)
            {
                Console.WriteLine("*** ERROR : Username must be at-least 2 characters long");
                return;
            }

            Console.WriteLine("---------------------------------");
            Console.WriteLine("  Setting up user : " + username);
            Console.WriteLine("---------------------------------");

            // Stays null until the loop below picks mode 1 or 2; the later switch and the request
            // both depend on it being set.
            Create.Request.AuthenticationModes? authenticationMode = null;

            string? password = null;
            string? sshKey = null;
            string? sshKeyComment = null;

            Console.WriteLine("Available authentication modes");
            Console.WriteLine("    1 - Password");
            Console.WriteLine("    2 - Public SSH Key (OpenSSH)");
            // This loop exits only for 1 or 2. Any other number is rejected without a message and
            // the prompt repeats. A blank answer also repeats, while end of input ends the command.
            while (authenticationMode == null)
            {
                Console.Write("Select authentication mode : ");
                string? auth_mode_line = Registry.ReadLine();
                string? auth_mode = auth_mode_line?.TrimOrNull();
                if (auth_mode == null)
                {
                    Console.WriteLine("*** ERROR : No mode specified!");
                    if (auth_mode_line == null)
                        return;
                    continue;
                }
                else if (!auth_mode.IsInteger())
                {
                    Console.WriteLine("*** ERROR : You must specify a number for mode!");
                    continue;
                }

                // Parsing happens only after IsInteger passes, so values such as 3 or -1 reach
                // neither branch and the loop simply asks again.
                long authModeInt = auth_mode.ParseToInt64();
                if (authModeInt == 1)
                {
                    authenticationMode = Create.Request.AuthenticationModes.Password;
                    continue;
                }

                if (authModeInt == 2)
                {
                    authenticationMode = Create.Request.AuthenticationModes.SSHKey;
                    continue;
                }
            }

            // Exactly one of password or sshKey gets filled here; the other stays null in the
            // request, and AuthenticationMode tells the server which one to read.
            switch (authenticationMode)
            {
                case Create.Request.AuthenticationModes.Password:
                    // Shared pattern with ResetPassword: read, check strength, confirm, then hash.
                    // Any failure after the first read restarts from the first password prompt
                    // rather than only the confirmation.
                    while (password == null)
                    {
                        Console.Write("Password : ");
                        // Script mode reads a plain line so scripted input can supply the
                        // password; interactively the input is masked, and the following WriteLine
                        // moves past the prompt line the masked read leaves open.
                        string? password_1_line = Registry.IsInScriptMode ? Registry.ReadLine()
                                                                        : ConsoleEx.GetMaskedInput();
                        string? password_1 = password_1_line?.TrimOrNull();
                        Console.WriteLine();
                        if (string.IsNullOrWhiteSpace(password_1))
                        {
                            Console.WriteLine("*** ERROR : Invalid password.");
                            if (password_1_line == null)
                                return;
                            continue;
                        }

                        // Strength is checked before confirmation, so a weak password is rejected
                        // without asking for it twice; msg carries the reason printed to the user.
                        if (!API.Internal.Lighthouse.Helpers.CheckPasswordStrength(password_1, out string? msg))
                        {
                            Console.WriteLine("*** ERROR : " + msg);
                            continue;
                        }

                        Console.Write("Re-enter password : ");
                        string? password_2 = (Registry.IsInScriptMode ? Registry.ReadLine()
                                                                        : ConsoleEx.GetMaskedInput())?.TrimOrNull();
                        Console.WriteLine();
                        // A null or blank confirmation never equals the non-blank first entry, so
                        // it counts as a mismatch and the loop starts over instead of ending.
                        if (password_1 != password_2)
                        {
                            Console.WriteLine("*** ERROR : Passwords do not match!");
                            continue;
                        }

                        // Only the hash is kept; the request carries PasswordHash, and the plain
                        // text does not leave this loop.
                        password = API.Internal.Lighthouse.Helpers.PasswordHash(password_1);
                    }
                    break;

                case Create.Request.AuthenticationModes.SSHKey:
                    // SSH mode takes the key as a single line, unlike Ssh_Key_Add, which collects
                    // several pasted lines.
                    while (sshKey == null)
                    {
                        Console.Write("SSH Key : ");
                        // Plain Trim is used here, so whitespace gives an empty string and the
                        // prompt repeats, while a null read returns null and ends the command.
                        string? sshKey_1 = (Registry.IsInScriptMode ? Registry.ReadLine() : ConsoleEx.ReadLongLine())?.Trim();
                        if (string.IsNullOrWhiteSpace(sshKey_1))
                        {
                            Console.WriteLine("*** ERROR : Invalid ssh key.");
                            if (sshKey_1 == null)
                                return;
                            continue;
                        }

                        // The out parameter overwrites sshKeyComment on every attempt, so the
                        // comment sent is the one from the key that finally decoded.
                        string? decodedKey = SshKey.DecodeSshPublicKey(sshKey_1, out sshKeyComment);
                        if (string.IsNullOrWhiteSpace(decodedKey))
                        {
                            Console.WriteLine("*** ERROR : Could not parse ssh key.");
                            continue;
                        }

                        sshKey = decodedKey;
                    }
                    break;

                // Reached only if the loop above somehow ends with a mode other than the two
                // handled cases.
                default:
                    Console.WriteLine("Unknown auth mode");
                    return;
            }

            long? roleid = null;

            // Roles are fetched from the server after the credential is collected, so the menu
            // shows the ids the server currently knows.
            ListRoles.Response? availableRoles = await mainChannel.SendRequestAsync<ListRoles.Response>(
                new ListRoles.Request(),
                MessagePriority.HighPriority
            ).ConfigureAwait(false);

            // A null reply, a missing dictionary and an empty one are all treated alike; with no
            // role to pick, the user cannot be created and the command ends.
            if (availableRoles is null || availableRoles.Roles is null || availableRoles.Roles.Count == 0)
            {
                Console.WriteLine("Could not get available roles");
                return;
            }

            Console.WriteLine("Available Roles");
            foreach (var role in availableRoles.Roles)
                Console.WriteLine($"    {role.Key} - {role.Value.Name}");

            // Repeats until the number entered is a key in the server's role dictionary; for
            // example, with roles 1 and 2 listed, entering 5 prints "No role with id 5 exists" and
            // asks again.
            while (roleid == null)
            {
                Console.Write("Select role id : ");
                string? role_line = Registry.ReadLine();
                string? role = role_line?.TrimOrNull();
                if (role == null)
                {
                    Console.WriteLine("*** ERROR : No role specified!");
                    if (role_line == null)
                        return;
                    continue;
                }
                else if (!role.IsInteger())
                {
                    Console.WriteLine("*** ERROR : You must specify a number for role id!");
                    continue;
                }

                long roleid_tmp = role.ParseToInt64();
                if (!availableRoles.Roles!.ContainsKey(roleid_tmp))
                {
                    Console.WriteLine($"*** ERROR : No role with id {roleid_tmp} exists");
                    continue;
                }

                roleid = roleid_tmp;
            }

            // Get name
            Console.Write("Name : ");
            string? name = null;
            // Both this loop and the email loop keep the prompt text on the line before them. A
            // retry prints only the error, and end of input ends the command.
            while (true)
            {
                string? name_line = Registry.ReadLine();
                name = name_line?.TrimOrNull();
                if (!string.IsNullOrWhiteSpace(name))
                    break;
                Console.WriteLine("*** ERROR : Invalid name specified!");
                if (name_line == null)
                    return;
            }

            // Get email
            Console.Write("Email : ");
            string? email = null;
            while (true)
            {
                string? email_line = Registry.ReadLine();
                email = email_line?.TrimOrNull();
                if (!string.IsNullOrWhiteSpace(email) && email.Length >= 3 && email.Contains("@") && email.Contains("."))
                    break;
                Console.WriteLine("*** ERROR : Invalid email specified!");
                if (email_line == null)
                    return;
            }

            // Get description (optional)
            Console.Write("Description (optional) : ");
            // Optional, so a blank or null answer is accepted and Description is sent as whatever
            // TrimOrNull returns.
            string? description = Registry.ReadLine()?.TrimOrNull();

            Console.WriteLine("Help for allowed ip -> leave blank or * for all, use 'localhost' for local connections only, or comma separated ips");
            Console.Write("Allowed IP : ");
            // The answer is trimmed, reduced to the characters in CharacterSet_allowedIP and
            // lowercased, so the comparisons below are made on the cleaned text.
            string? allow_ip = Registry.ReadLine()
                                ?.TrimOrNull()
                                ?.FilterCharacterSet(CharacterSet_allowedIP)
                                ?.ToLowerInvariant();
            if (allow_ip is null || allow_ip == "*")
            {
                allow_ip = "*";
            }
            else if (allow_ip == "localhost" || allow_ip == "127.0.0.1")
            {
                allow_ip = null;
            }

            Console.WriteLine("Adding user...");
            // roleid and authenticationMode are known to be set here, because their loops only
            // exit with a value or by returning, so .Value cannot fail.
            Create.Request request = new Create.Request()
            {
                UserName = username,
                RoleId = roleid.Value,
                Name = name,
                Email = email,
                AuthenticationMode = authenticationMode.Value,
                PasswordHash = password,
                SSHKey = sshKey,
                SSHKeyComment = sshKeyComment,

                Description = description,
                AllowedIP = allow_ip
            };

            Create.Response? response = await mainChannel.SendRequestAsync<Create.Response>(
                Request: request,
                priority: MessagePriority.HighPriority).ConfigureAwait(false);

            if (response is null)
            {
                Console.WriteLine("*** ERROR : Could not get reply from server!");
                return;
            }

            if (!response.IsSuccess)
            {
                Console.WriteLine("*** ERROR : Could not add user! " + response.Message?.WrapIfNotNull("( ", " )"));
                return;
            }

            // The reply reports the new user's id, shown so the user can refer to it later.
            Console.WriteLine($"User added successfully!  (userID={response.userID})");

        }


        /// <summary>
        /// Adds a named public key for Registry.CurrentUser rather than for a chosen user; the
        /// request has no username field, so the server decides whose key it is.
        /// </summary>
        internal static async Task Ssh_Key_Add(string? param_line, List<string> param, Dictionary<string, string> named_param)
        {
            if (param_line == "--help" || param_line == "/?")
            {
                Console.WriteLine("Command Description : Add a new ssh key to the current user");
                Console.WriteLine("Command Arguments : <keyname>");
                return;
            }

            Console.WriteLine("Adding a new ssh key to the current user : " + Registry.CurrentUser);

            // Get keyname
            string? keyname = param.TryGetOrDefault(0)?.Trim();
            if (string.IsNullOrWhiteSpace(keyname))
            {
                Console.Write("Key name : ");
                keyname = Registry.ReadLine()?.TrimOrNull();
                if (string.IsNullOrWhiteSpace(keyname))
                {
                    Console.WriteLine("*** ERROR : Invalid keyname");
                    return;
                }
            }

            // Pasted keys can span several lines; lines are collected until the first blank or
            // null read, then joined with "\n" for the decoder.
            List<string> multilineRead = new List<string>();
            Console.WriteLine("Paste SSH public key :");
            while (true)
            {
                string? key_chunk = Registry.IsInScriptMode ? Registry.ReadLine()
                                                            : ConsoleEx.ReadLongLine();
                // The blank line that ends the paste is also how input ends, so an immediate blank
                // line leaves the list empty and the decoder gets an empty string.
                if (string.IsNullOrWhiteSpace(key_chunk))
                    break;

                multilineRead.Add(key_chunk);
            }

            // decode key
            string? publicKey = SshKey.DecodeSshPublicKey(string.Join("\n", multilineRead
            ), out string? comment);

            // A key that fails to decode is reported once and the command ends; unlike Add, there
            // is no retry loop here.
            if (string.IsNullOrWhiteSpace(publicKey))
            {
                Console.WriteLine("*** ERROR : Could not parse key.");
                return;
            }

            // PublicKey holds the decoded form from DecodeSshPublicKey, not the raw pasted text,
            // and Comment is the comment the decoder returned through its out parameter.
            Add.Request request = new Add.Request()
            {
                KeyName = keyname,
                PublicKey = publicKey,
                Comment = comment,
            };

            Add.Response? response = await mainChannel.SendRequestAsync<Add.Response>(
                Request: request,
                priority: MessagePriority.HighPriority);

            // No reply and a refused reply share one message; with no reply the Message part is
            // empty.
            if (response is null || !response.IsSuccess)
            {
                Console.WriteLine("*** ERROR : Could not add key" + Environment.NewLine + "Message=" + response?.Message);
                return;
            }

            Console.WriteLine("User auth key added successfully!");
        }


        /// <summary>
        /// Enable and Disable are thin entry points so one routine serves both commands; only the
        /// flag differs.
        /// </summary>
        internal static Task Enable(string? param_line, List<string> param, Dictionary<string, string> named_param)
        {
            return EnableDisable(true, param_line, param, named_param);
        }


        internal static Task Disable(string? param_line, List<string> param, Dictionary<string, string> named_param)
        {
            return EnableDisable(false, param_line, param, named_param);
        }


        /// <summary>
        /// newState chooses both the request's NewState value and every word printed, so the help
        /// text, progress text and results read "enable" or "disable" to match.
        /// </summary>
        internal static async Task EnableDisable(bool newState, string? param_line, List<string> param, Dictionary<string, string> named_param)
        {
            if (param_line == "--help" || param_line == "/?")
            {
                Console.WriteLine("Command Description : " + (newState ? "Enable" : "Disable") + " a user");
                Console.WriteLine("Command Arguments : <username>");
                return;
            }

            // Get username
            string? username = param.TryGetOrDefault(0)?.Trim();
            if (string.IsNullOrWhiteSpace(username))
            {
                Console.Write("Username : ");
                username = Registry.ReadLine()?.TrimOrNull();
                if (string.IsNullOrWhiteSpace(username))
                {
                    Console.WriteLine("*** ERROR : Invalid username");
                    return;
                }
            }

            Console.WriteLine((newState ? "Enabling" : "Disabling") + " user...");
            EnableDisable.Request request = new EnableDisable.Request()
            {
                Username = username,
                NewState = newState
            };

            EnableDisable.Response? response = await mainChannel.SendRequestAsync<EnableDisable.Response>(
                Request: request,
                priority: MessagePriority.HighPriority).ConfigureAwait(false);

            if (response is null)
            {
                Console.WriteLine("*** ERROR : Could not get reply from server!");
                return;
            }

            if (!response.IsSuccess)
            {
                Console.WriteLine("*** ERROR : Could not " +
                                     (newState ? "enable" : "disable") +
                                     " user! " +
                                     response.Message?.WrapIfNotNull("( ", " )"));
                return;
            }

            Console.WriteLine("User " + (newState ? "enabled" : "disabled") + " successfully.");
        }


        /// <summary>
        /// Resets the password of the user named in the first argument, or of Registry.CurrentUser
        /// when there is none; there is no separate prompt for the username.
        /// </summary>
        internal static async Task ResetPassword(string? param_line, List<string> param, Dictionary<string, string> named_param)
        {
            if (param_line == "--help" || param_line == "/?")
            {
                Console.WriteLine("Command Description : Reset user password");
                Console.WriteLine("Command Arguments : <username>");
                return;
            }

            // Get username
            string? username = param.TryGetOrDefault(0)?.Trim()
                                ?? Registry.CurrentUser;

            Console.WriteLine("Reset password for user '" + username + "'");
            string? password = null;
            // Same read, strength check, confirm and hash cycle as the password branch of Add;
            // only a null first read ends the command.
            while (password == null)
            {
                Console.Write("Password : ");
                string? password_1_line = Registry.IsInScriptMode ? Registry.ReadLine()
                                                                : ConsoleEx.GetMaskedInput();
                string? password_1 = password_1_line?.TrimOrNull();
                Console.WriteLine();
                if (string.IsNullOrWhiteSpace(password_1))
                {
                    Console.WriteLine("*** ERROR : Invalid password.");
                    if (password_1_line == null)
                        return;
                    continue;
                }

                if (!API.Internal.Lighthouse.Helpers.CheckPasswordStrength(password_1, out string? msg))
                {
                    Console.WriteLine("*** ERROR : " + msg);
                    continue;
                }

                Console.Write("Re-enter password : ");
                string? password_2 = (Registry.IsInScriptMode ? Registry.ReadLine()
                                                                : ConsoleEx.GetMaskedInput())?.TrimOrNull();
                Console.WriteLine();
                if (password_1 != password_2)
                {
                    Console.WriteLine("*** ERROR : Passwords do not match!");
                    continue;
                }

                password = API.Internal.Lighthouse.Helpers.PasswordHash(password_1);
            }

            Console.WriteLine("Resetting password for user " + username + " ...");
            // The request carries only the hash from PasswordHash, matching what Add sends for new
            // users.
            ResetPassword.Request request = new ResetPassword.Request()
            {
                Username = username,
                NewPasswordHash = password,
            };

            ResetPassword.Response? response = await mainChannel.SendRequestAsync<ResetPassword.Response>(
                Request: request,
                priority: MessagePriority.HighPriority).ConfigureAwait(false);

            if (response is null)
            {
                Console.WriteLine("*** ERROR : Could not get reply from server!");
                return;
            }

            if (!response.IsSuccess)
            {
                Console.WriteLine("*** ERROR : Could not reset user password! " + response.Message?.WrapIfNotNull("( ", " )"));
                return;
            }

            Console.WriteLine("User password reset successfully.");
        }


        /// <summary>
        /// Takes no arguments; it asks the server for all users and prints one block per user.
        /// </summary>
        internal static async Task List(string? param_line, List<string> param, Dictionary<string, string> named_param)
        {
            if (param_line == "--help" || param_line == "/?")
            {
                Console.WriteLine("Command Description : List users");
                Console.WriteLine("Command Arguments :");
                return;
            }

            // The request has no fields to set; the server decides which users come back.
            List.Request request = new List.Request()
            {
            };

            List.Response? response = await mainChannel.SendRequestAsync<List.Response>(
                Request: request,
                priority: MessagePriority.HighPriority).ConfigureAwait(false);

            if (response is null)
            {
                Console.WriteLine("*** ERROR : Could not get reply from server!");
                return;
            }

            if (!response.IsSuccess)
            {
                Console.WriteLine("*** ERROR : Could not list users! " +
                                     response.Message?.WrapIfNotNull("( ", " )"));
                return;
            }

            // A successful reply without a user list prints nothing, with no error message.
            if (response.Users == null)
                return;

            foreach (var user in response.Users)
            {
                Console.WriteLine("");
                Console.WriteLine("#" + user.Id + " - " + user.Username);
                Console.WriteLine("    Name : " + user.Name);
                Console.WriteLine("    Description : " + user.Description);
                Console.WriteLine("    Email : " + user.Email);
                // Enabled and suspended are separate flags; " (Suspended)" is appended only when
                // IsSuspended is true, whatever IsEnabled shows.
                Console.WriteLine("    Enabled : " + user.IsEnabled + (user.IsSuspended ? "  (Suspended)" : null));
                Console.WriteLine("    Role : " + user.Role);
                if (user.AllowedIp == null)
                {
                    Console.WriteLine("    AllowedIp : loopback / localhost only");
                }
                else
                {
                    Console.WriteLine("    AllowedIp : " + user.AllowedIp);
                }
            }
        }
    }
}
