using System.ComponentModel;

namespace Welbelio.Glow.Base.Entities;

/// <summary>
/// A distributed cache operation of AppCacheServiceBase failed; the subclasses tell which one.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class AppCacheException : Exception
{
    public AppCacheException(string message, Exception? innerException = null) : base(message, innerException)
    {
    }
}

/// <summary>The key is not in the cache.</summary>
public class AppCacheKeyNotFoundException : AppCacheException
{
    public AppCacheKeyNotFoundException(string message) : base(message)
    {
    }
}

/// <summary>Lighthouse gave no (successful) answer to a read.</summary>
public class AppCacheReadFailedException : AppCacheException
{
    public AppCacheReadFailedException(string message, Exception? innerException = null) : base(message, innerException)
    {
    }
}

/// <summary>Lighthouse gave no (successful) answer to a write.</summary>
public class AppCacheWriteFailedException : AppCacheException
{
    public AppCacheWriteFailedException(string message, Exception? innerException = null) : base(message, innerException)
    {
    }
}

/// <summary>The serialized entry is over the size limit; it was not sent.</summary>
public class AppCacheWriteTooLargeException : AppCacheException
{
    public AppCacheWriteTooLargeException(string message) : base(message)
    {
    }
}

/// <summary>Lighthouse gave no (successful) answer to an increment.</summary>
public class AppCacheIncrementFailedException : AppCacheException
{
    public AppCacheIncrementFailedException(string message, Exception? innerException = null) : base(message, innerException)
    {
    }
}
