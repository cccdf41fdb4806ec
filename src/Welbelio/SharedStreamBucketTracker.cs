/*
 * Hands out non-overlapping byte ranges of one shared stream and closes that stream on disposal.
 * GetChunk places each request first-fit in a list kept sorted by offset, and ReleaseChunk frees a
 * range only for its exact offset and size; both lock the instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class SharedStreamBucketTracker(Stream fs) : IDisposable
{
   public readonly Stream Stream = fs;
   public bool Disposed => isDisposed;
   private bool isDisposed = false;

   private List<(long offset, long size)> allocatedChunks = [];
   public long GetChunk(long sizeInBytes)
   {
      lock (this)
      {
         long chunk = 0;
         int count = allocatedChunks.Count;
         for (int i = 0; i < count; i++)
         {
            var (chunkOffset, chunkSize) = allocatedChunks[i];
            // With entries (0,10) and (30,5), a request of 8 fails at the first entry, moves chunk
            // to 10, then 30 > 18 places it at 10.
            if (chunkOffset > chunk + sizeInBytes)
            {
               allocatedChunks.Insert(i, (chunk, sizeInBytes));
               return chunk;
            }
            chunk = chunkOffset + chunkSize;
         }
         allocatedChunks.Add((chunk, sizeInBytes));
         return chunk;
      }
   }

   public bool ReleaseChunk(long offset, int size)
   {
      lock (this)
      {
         return allocatedChunks.Remove((offset, size));
      }
   }

   #region IDispose

   public void Dispose()
   {
      lock (this)
      {
         if (isDisposed)
            return;
         // Set under the lock so only the first Dispose call goes on to close the stream.
         isDisposed = true;
      }

      try
      {
         Stream?.Close();
      }
      catch
      {
         // ignore
      }
      try
      {
         Stream?.Dispose();
      }
      catch
      {
         // ignore
      }
   }

   /// <summary>
   /// Disposes the stream if Dispose was never called.
   /// </summary>
   ~SharedStreamBucketTracker()
   {
      try
      {
         if (!isDisposed)
            Dispose();
      }
      catch
      {
         // ignore
      }
   }

   #endregion
}
