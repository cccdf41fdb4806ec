/*
 * Checks a username and client-side password hash for web UI or Web API sign-in and, on success,
 * returns claims built from the user record. TryLoginUserAsync resolves the client IP, rejects the
 * root account and blank input, and loads the user with its role. It then applies, in order, the
 * API access flag, an in-memory lockout, a server login-policy check, a fixed-time password
 * comparison and device registration. Failed attempts and lockouts are kept per user id in two
 * dictionaries shared by all calls on this instance. Each rejection returns a message with null
 * claims and user; success returns a null message.
 */
using System.Collections.Concurrent;
using System.Security.Claims;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Welbelio.Cryptography;
using Welbelio.Glow.Lighthouse.SPChannelServer;
using static Welbelio.Glow.Lighthouse.WebUI.WebUITools;

namespace Welbelio.Glow.Lighthouse.WebUI.Services
{
    public sealed class UserLoginService
    {
        private readonly ILogger logger;
        /// <summary>
        /// Maps a user id to the local time its lockout ends; expired entries are removed only when
        /// that user next tries to log in.
        /// </summary>
        private readonly DictionaryTS<long, DateTime> lockedOutUsers = new DictionaryTS<long, DateTime>();
        /// <summary>
        /// Per-user times of failed attempts within the last 10 minutes; the dictionary also serves
        /// as the lock object below.
        /// </summary>
        private readonly DictionaryTS<long, List<DateTime>> failedLoggins = new DictionaryTS<long, List<DateTime>>();

        public UserLoginService(ILogger<UserLoginService> logger)
        {
            this.logger = logger;
        }

        public async Task<(string errorMessage, List<Claim> claims, User user)> TryLoginUserAsync(string username, string hashedPassword, HttpContext httpContext, bool isWebAPI)
        {
            await using var DB = Registry.DB_Master.GetDB();

            var clientIPRemote = httpContext.Connection.RemoteIpAddress;
            var clientIP = clientIPRemote.IsIPv4MappedToIPv6 ? clientIPRemote.MapToIPv4() : clientIPRemote;
            var ip = clientIP.ToString();

            if (username == "root")
                return ("root user is not allowed to login from web-ui or use api", null!, null!);

            if (String.IsNullOrWhiteSpace(username) || String.IsNullOrWhiteSpace(hashedPassword))
                return ("Invalid input", null!, null!);

            //get user
            var user = await DB.Users.Include(u => u.Role).Where(u => u.Username == username).Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromSeconds(1)).FirstOrDefaultAsync();

            if (user == null)
                return ("Invalid username or password.", null!, null!);

            if (isWebAPI && !user.AllowLighthouseWebAPI)
                return ("User does not have Web API access enabled.", null!, null!);

            // Checked before the password, so even a correct password is refused until the lockout
            // ends.
            if (lockedOutUsers.TryGetValue(user.Id, out var isLockedOut))
            {
                if (isLockedOut > DateTime.Now)
                    return ("Too many failed login attempts, user has been locked for 15 minutes.", null!, null!);
                else
                    lockedOutUsers.Remove(user.Id);
            }

            try
            {
                // Any exception from the policy check counts as a denial; its message is only
                // logged.
                await Server.IsUserAllowedToLogin(DB, user, System.Net.IPAddress.IsLoopback(clientIP), ip);
            }
            catch (Exception ex)
            {
                logger.LogInformation($"Connection attempt failed for user '{user.Username}' : {ex.Message}");
                return ("Username is not allowed to login.", null!, null!);
            }

            // The stored hash is compared with a SHA-512 of the supplied hash as UTF-8 bytes;
            // FixedTimeEquals returns false on differing lengths, and a null stored hash always
            // fails.
            if (user.PasswordHash == null || !System.Security.Cryptography.CryptographicOperations.FixedTimeEquals(System.Text.Encoding.UTF8.GetBytes(hashedPassword.ComputeSha512(0)), System.Text.Encoding.UTF8.GetBytes(user.PasswordHash)))
            {
                // Serializes the read, update and write of the per-user list.
                lock (failedLoggins)
                {
                    var loggins = failedLoggins.TryGetOrDefault(user.Id, null) ?? new List<DateTime>();

                    var now = DateTime.Now;
                    loggins.Add(now);
                    loggins.RemoveAll(i => (now - i) > TimeSpan.FromMinutes(10));

                    failedLoggins[user.Id] = loggins;

                    // Example: a sixth failure within 10 minutes gives Count 6, locking the user
                    // until now plus 15 minutes and clearing the history.
                    if (loggins.Count > 5)
                    {
                        lockedOutUsers[user.Id] = now.AddMinutes(15);
                        failedLoggins.Remove(user.Id);
                        return ("Too many failed login attempts, user has been locked for 15 minutes.", null!, null!);
                    }
                }

                return ("Invalid username or password.", null!, null!);
            }

            try
            {
                var request = CreateBrowserLoginRequest(user, httpContext, isWebAPI);
                // Any exception here, whatever its cause, is reported as a device refusal.
                await Server.GetOrCreateUserDevice(DB, user, request, ip).ConfigureAwait(false);
            }
            catch
            {
                return ("Login from this device is not allowed.", null!, null!);
            }

            // The name claim falls back from Username to Name to Email, then to empty.
            var claims = new List<Claim>()
                {
                    new Claim("uid", user.Id.ToString()),
                    new Claim("email", user.Email ?? String.Empty),
                    new Claim("name", user.Username?.TrimOrNull() ?? user.Name?.TrimOrNull() ?? user.Email ?? String.Empty),
                    new Claim("role", user.Role.Name ?? String.Empty)
                };

            return (null!, claims, user);
        }
    }
}
