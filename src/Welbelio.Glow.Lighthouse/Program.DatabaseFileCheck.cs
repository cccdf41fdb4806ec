/*
 * Checks a SQLite database file and deletes and recreates it when it has reached a size limit or
 * its drive has under 1 GiB free, then records the reset on the timeline. A missing file is
 * initialized and nothing else is done. The delete-and-rebuild runs while holding a lock on the
 * Database object, with MustGetDBWithLock set for that time. Any exception is caught and reported
 * through DebugEx.Assert rather than rethrown.
 */
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.Lighthouse;
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Authentication;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal.Lighthouse.Timeline;

namespace Welbelio.Glow.Lighthouse
{
    public static partial class Program
    {
        internal static async ValueTask CheckDatabaseFile(Database database, string dbPath, string dbName, int autoDeleteFileSizeThresholdGB, int defaultSizeGB)
        {
            try
            {
                if (dbPath == null) return;
                // A limit of zero means the setting is unset, so the caller's default is used.
                if (autoDeleteFileSizeThresholdGB == 0)
                    autoDeleteFileSizeThresholdGB = defaultSizeGB;
                // Casting to long before multiplying keeps large limits from overflowing int: 5
                // gives 5,368,709,120 bytes, which is beyond int range.
                long autoDeleteFileSizeThresholdInBytes = (long)autoDeleteFileSizeThresholdGB * 1024 * 1024 * 1024;
                // A negative gigabyte setting gives a negative byte limit, which switches the
                // check off entirely.
                if (autoDeleteFileSizeThresholdInBytes < 0)
                    return;
                if (!File.Exists(dbPath))
                {
                    Helpers.InitSqliteDB(dbPath, dbName);
                    return;
                }
                bool freeSpaceTooLow = false;
                long freeSpace = 0;
                // If the drive can't be queried, freeSpaceTooLow stays false and freeSpace stays
                // 0, so only the file size can trigger a reset.
                try
                {
                    DriveInfo d = new DriveInfo(dbPath);
                    freeSpace = d.AvailableFreeSpace;
                    freeSpaceTooLow = freeSpace < 1024L * 1024 * 1024;
                }
                catch { }
                long fileSize = new FileInfo(dbPath).Length;
                bool fileTooBig = fileSize >= autoDeleteFileSizeThresholdInBytes;
                if (!fileTooBig && !freeSpaceTooLow)
                    return;
                // Files under 500 MiB are never deleted, even when the drive is nearly full.
                if (fileSize < 500L * 1024 * 1024)
                    return;

                if (fileTooBig)
                    ConsoleEx.WriteLine($"Auto-deleting {dbName} database, since it exceeded the configured limit of {autoDeleteFileSizeThresholdGB}gb ...");
                else
                    ConsoleEx.WriteLine("Auto-deleting " + dbName + " database, since drive has less than 1 gb free space...");

                bool isFreshDatabase = false;
                // The lock is taken before the flag is set, and the flag is cleared in the finally
                // block, so it can't stay set after a failed attempt.
                lock (database)
                {
                    database.MustGetDBWithLock = true;
                    try
                    {
                        Thread.Sleep(1000);
                        bool deleted = false;
                        using (DbContext db = database.GetDB())
                        {
                            // Deletion is tried up to 50 times, 100 ms apart, which is about 5
                            // seconds. If every attempt throws, deleted stays false, nothing is
                            // rebuilt and no timeline entry is sent.
                            for (int i = 0; i < 50; i++)
                            {
                                try
                                {
                                    db.Database.EnsureDeleted();
                                    deleted = true;
                                    break;
                                }
                                catch
                                {
                                    Thread.Sleep(100);
                                }
                            }
                        }
                        if (deleted)
                        {
                            try
                            {
                                // A false return is turned into an exception with the message "."
                                // so that a false return and a real error both end in migrations.
                                // The message only chooses which log line is printed.
                                if (!Helpers.ReplaceInitSqliteDBUnsafe(dbPath, dbName))
                                    throw new Exception(".");
                            }
                            catch (Exception ex)
                            {
                                if (ex.Message == ".")
                                    ConsoleEx.WriteLine("Restoring database using migrations...");
                                else ConsoleEx.WriteLine($"Error while attempting to reset {dbName} db file (init), will run migrations instead! (err:{ex.Message})");
                                using (var db = database.GetDB())
                                    db.Database.Migrate();
                            }
                            ConsoleEx.WriteLine("Database restored.");
                            isFreshDatabase = true;
                        }
                    }
                    finally
                    {
                        database.MustGetDBWithLock = false;
                    }

                }
                // The timeline entry is awaited after the lock is released, since await is not
                // allowed inside a lock block.
                if (isFreshDatabase)
                {
                    await Helpers.SubmitTimelineEntry(null, null, eMessages.database_reset)
                        .WithValue("database", dbName)
                        .WithValue("dbSizeLimit", autoDeleteFileSizeThresholdGB.ToString())
                        .WithActionContext(new
                        {
                            FileTooBig = fileTooBig,
                            FreeSpaceTooLow = freeSpaceTooLow,
                            FileSize = fileSize,
                            FileSizeGB = Math.Round(fileSize / 1.073741824E9, 2),
                            AutoDeleteFileSizeThresholdInBytes = autoDeleteFileSizeThresholdInBytes,
                            AutoDeleteFileSizeThresholdGB = Math.Round(autoDeleteFileSizeThresholdInBytes / 1.073741824E9, 2),
                            FreeSpaceFreeGB = Math.Round(freeSpace / 1.073741824E9, 2),
                        })
                        .SubmitAsync(Registry.DB_Master);
                }
            }
            catch (Exception ex)
            {
                // Errors from any step, including the migration fallback and the timeline submit,
                // end up here and are not rethrown.
                DebugEx.Assert(ex, "Error while checking " + dbName + " db file");
            }
        }
    }
}
