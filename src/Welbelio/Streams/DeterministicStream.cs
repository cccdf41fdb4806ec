/*
 * A stream over a fixed byte sequence. Reads produce the sequence from Position up to
 * SequenceLength, and writes check that incoming bytes equal the sequence at the same positions,
 * throwing on the first mismatch. A shared 16 MiB table built once in the static constructor holds
 * the bytes. Positions are masked to 24 bits, so the sequence repeats every 16,777,216 bytes.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace Welbelio.Streams
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class DeterministicStream : Stream
	{
		public readonly long SequenceLength;
		private long _Length;

		public static readonly byte[] rnd = null;

		static DeterministicStream()
		{
			rnd = new byte[0x01000000];

			for (int i = 0; i < rnd.Length; i++)
			{
				// Each entry is the low 8 bits of ComputeSimpleHash applied to the index's decimal
				// text.
				rnd[i] = (byte)(i.ToString().ComputeSimpleHash() & 0xFF);
			}
		}

		public DeterministicStream(int SequenceLength)
		{
			this.SequenceLength = SequenceLength;
		}

		
		public DeterministicStream(int SequenceLength, bool fillContent)
		{
			this.SequenceLength = SequenceLength;

			if(fillContent)
			{
				// With fillContent, Length reports the full sequence at once; otherwise it starts
				// at 0 and grows only through writes.
				_Length = SequenceLength;
			}
		}

		public override bool CanRead => true;
		public override bool CanSeek => false;
		public override bool CanWrite => true;
		public override long Position {get;set;}
		public override long Length { get { return _Length; } }

		public override void Flush()
		{
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			long pos = Position;

			// Reads stop at SequenceLength, not Length: with SequenceLength 10, Position 8 and
			// count 5, only 2 bytes are returned.
			var cnt = Math.Min((int)(this.SequenceLength - pos), count);
			if(cnt <= 0) return 0;

			pos = Position;

			for(int i = 0; i < cnt; i++)
			{
				long index = pos + i;

				buffer[offset + i] = rnd[index & 0x00FFFFFF];
			}

			Position += cnt;

			return cnt;
		}

		public override void SetLength(long value)
		{
			_Length = value;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			long pos = Position;

			for (int i = 0; i < count; i++)
			{
				long index = pos + i;

				if (buffer[offset + i] != rnd[index & 0x00FFFFFF])
				{
					DebugEx.Assert("Buffers not EQUAL!");
					throw new Exception("Invalid sequence detected");
				}
			}

			Position += count;
			// Length follows the furthest written position unless SetLength or the constructor set
			// it larger.
			_Length = Math.Max(Length, Position);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotImplementedException();
		}
	}
}
