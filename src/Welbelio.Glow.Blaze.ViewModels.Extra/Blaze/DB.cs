using System;
using LiteDB;

namespace Welbelio.Glow.Blaze;

/// <summary>Welbelio.Glow.Blaze application embedded database </summary>
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public static class DB
{
    /// <summary>Static private field for keeping the Password</summary>
    private static string _Password;

    /// <summary>Open a new Database Handle with using Password</summary>
    // LiteDB.LiteException: Thrown if file not found or password not match
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static LiteDatabase OpenDB()
    {
        // The lock covers only opening the store; the caller owns the returned handle and must
        // dispose it.
        lock (dbLock)
        {
            try
            {
                LiteDatabase _db = new($"Filename={dbPathName};Password={_Password};");
                // A UserVersion of 0 marks a store that has not been opened through this method
                // yet, so the first open stamps it as version 1.
                if (_db.UserVersion == 0)
                {
                    _db.UserVersion = 1;
                }

                return _db;
            }
            catch (LiteException)
            {
                throw;
            }
        }
    }

    /// <summary>Checks the DB if Password-Protected</summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static bool IsPasswordProtected()
    {
        lock (dbLock)
        {
            try
            {
                // Opening without a password succeeds only on an unencrypted store, and the handle
                // is disposed straight away.
                using (new LiteDB.LiteDatabase("Filename=" + dbPathName + ";"))
                {
                    return false;
                }
            }
            catch (LiteDB.LiteException ex)
            {
                // Detection rests on the exception text: only a LiteException whose message
                // contains "password" counts as protected, and any other failure is rethrown.
                if (ex.Message.Contains("password"))
                {
                    return true;
                }

                throw;
            }
        }
    }

    /// <summary>Try to Use Password</summary>
    /// <returns>True if Password is OK, false otherwise</returns>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static bool UsePassword(string pass)
    {
        lock (dbLock)
        {
            try
            {
                using (LiteDatabase _db = new($"Filename={dbPathName};Password={pass};"))
                {
                    // The password is kept only after the open succeeds, so a wrong one leaves the
                    // previous value in place.
                    _Password = pass;
                    return true;
                }
            }
            catch (LiteException)
            {
                return false;
            }
        }
    }

    /// <summary>Update Database Password</summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static bool UpdatePassword(string pass)
    {
        lock (dbLock)
        {
            try
            {
                using (LiteDatabase _db = new($"Filename={dbPathName};Password={_Password};"))
                {
                    try
                    {
                        _db.Rebuild(new LiteDB.Engine.RebuildOptions() { Password = pass });
                    }
                    catch (LiteException) when (_Password != pass)
                    {
                        // LiteDB re-opens the rebuilt file with the password it was opened with,
                        // which fails once the file has the new one; the check below tells.
                    }
                }
                // Set only when the file opens with the new password, so a failed rebuild keeps
                // the old password for later opens.
                using (new LiteDatabase($"Filename={dbPathName};Password={pass};"))
                {
                    _Password = pass;
                    return true;
                }
            }
            catch (LiteException)
            {
                return false;
            }
        }
    }

    /// <summary>Database Path</summary>
    public static string dbPathName = EnvironmentEx.PathCombineSafe(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Welbelio", "Glow", "Blaze", "UserData.db");

    /// <summary>Database access locker.</summary>
    private static object dbLock = new();
}
