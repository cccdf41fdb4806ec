using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;

namespace Welbelio.Cryptography
{
	/// <summary>
	/// Client of the local SSH agent: PuTTY's Pageant on Windows (WM_COPYDATA), the agent behind
	/// SSH_AUTH_SOCK elsewhere. Keys are handed out in this library's public key form, so their
	/// fingerprints match Common.GetFingerprint; keys of other kinds (e.g. ed25519) are skipped.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class PageantClient
	{
		// SSH agent protocol (draft-miller-ssh-agent)
		private const byte SSH2_AGENTC_REQUEST_IDENTITIES = 11;
		private const byte SSH2_AGENT_IDENTITIES_ANSWER = 12;
		private const byte SSH2_AGENTC_SIGN_REQUEST = 13;
		private const byte SSH2_AGENT_SIGN_RESPONSE = 14;
		private const uint SSH_AGENT_RSA_SHA2_512 = 4;

		// Pageant's WM_COPYDATA transport
		private const int AGENT_MAX_MSGLEN = 8192;
		private const uint AGENT_COPYDATA_ID = 0x804e50ba;
		private const uint WM_COPYDATA = 0x004A;

		/// <summary>
		/// The agent's keys as (comment, public key, fingerprint); empty when no agent answers.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static List<(string Comment, string PublicKey, string Fingerprint)> ListKeys()
		{
			var ret = new List<(string Comment, string PublicKey, string Fingerprint)>();
			foreach (var (blob, comment) in requestIdentities())
			{
				var publicKey = toPublicKey(blob);
				if (publicKey == null)
					continue;
				ret.Add((comment, publicKey, Asymmetric.Common.GetFingerprint(publicKey)));
			}
			return ret;
		}

		/// <summary>
		/// Has the agent sign data with the key given in this library's public key form (RSA with
		/// SHA-512). Returns the signature as Common.VerifyData reads it, or null when the agent does
		/// not hold the key or refuses.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[]? SignData(string? publicKey, byte[] data)
		{
			if (string.IsNullOrWhiteSpace(publicKey) || data == null)
				return null;

			foreach (var (blob, _) in requestIdentities())
			{
				if (toPublicKey(blob) != publicKey)
					continue;

				var isRSA = readString(blob, 0, out _) is SshKey.SSH_RSA_ALGO;
				using var req = new MemoryStream();
				req.WriteByte(SSH2_AGENTC_SIGN_REQUEST);
				writeString(req, blob);
				writeString(req, data);
				req.WriteInt32((int)(isRSA ? SSH_AGENT_RSA_SHA2_512 : 0));

				var rsp = transact(req.ToArray());
				if (rsp == null || rsp.Length < 1 || rsp[0] != SSH2_AGENT_SIGN_RESPONSE)
					return null;

				// signature = string format, string blob
				var sig = readBytes(rsp, 1, out _);
				readBytes(sig, 0, out var next);
				var sigBlob = readBytes(sig, next, out _);
				return isRSA ? sigBlob : ecdsaSignature(blob, sigBlob);
			}
			return null;
		}

		private static List<(byte[] blob, string comment)> requestIdentities()
		{
			var ret = new List<(byte[], string)>();
			var rsp = transact(new[] { SSH2_AGENTC_REQUEST_IDENTITIES });
			if (rsp == null || rsp.Length < 5 || rsp[0] != SSH2_AGENT_IDENTITIES_ANSWER)
				return ret;

			var count = rsp.ReadInt32(1);
			var pos = 5;
			for (var i = 0; i < count; i++)
			{
				var blob = readBytes(rsp, pos, out pos);
				var comment = Encoding.UTF8.GetString(readBytes(rsp, pos, out pos));
				ret.Add((blob, comment));
			}
			return ret;
		}

		private static string? toPublicKey(byte[] blob)
		{
			var algo = readString(blob, 0, out _);
			if (algo == SshKey.SSH_RSA_ALGO)
				return Asymmetric.RSA.ExportPublicKeyString(SshKey.DecodeSshRsaKey(blob));
			if (algo?.StartsWith(SshKey.SSH_ECDSA_ALGO) == true)
				return Asymmetric.ECDSA.ExportPublicKeyString(SshKey.DecodeSshEcdsaKey(blob));
			return null;
		}

		/// <summary>
		/// SSH gives ECDSA signatures as two mpints (r, s); .NET verifies r||s, each padded to the
		/// curve's size.
		/// </summary>
		private static byte[]? ecdsaSignature(byte[] keyBlob, byte[] sigBlob)
		{
			var size = readString(keyBlob, 0, out _) switch
			{
				SshKey.SSH_ECDSA_NISTP256_ALGO => 32,
				SshKey.SSH_ECDSA_NISTP384_ALGO => 48,
				SshKey.SSH_ECDSA_NISTP521_ALGO => 66,
				_ => 0,
			};
			if (size == 0)
				return null;

			var r = readBytes(sigBlob, 0, out var pos);
			var s = readBytes(sigBlob, pos, out _);
			var ret = new byte[size * 2];
			copyUnsigned(r, ret, 0, size);
			copyUnsigned(s, ret, size, size);
			return ret;
		}

		private static void copyUnsigned(byte[] mpint, byte[] dest, int offset, int size)
		{
			var start = 0;
			while (start < mpint.Length - 1 && mpint[start] == 0)
				start++;
			var len = mpint.Length - start;
			Array.Copy(mpint, start, dest, offset + size - len, len);
		}

		#region wire helpers
		private static byte[] readBytes(byte[] buf, int pos, out int next)
		{
			var len = buf.ReadInt32(pos);
			next = pos + 4 + len;
			return buf[(pos + 4)..next];
		}

		private static string? readString(byte[] buf, int pos, out int next)
		{
			try { return Encoding.ASCII.GetString(readBytes(buf, pos, out next)); }
			catch { next = pos; return null; }
		}

		private static void writeString(Stream stream, byte[] data)
		{
			stream.WriteInt32(data.Length);
			stream.Write(data, 0, data.Length);
		}
		#endregion

		#region transports
		/// <summary>
		/// Sends one agent message (without its length prefix) and returns the reply (without its
		/// length prefix), or null when no agent is reachable.
		/// </summary>
		private static byte[]? transact(byte[] message)
		{
			try
			{
				return OperatingSystem.IsWindows() ? transactPageant(message) : transactSocket(message);
			}
			catch
			{
				return null;
			}
		}

		private static byte[] frame(byte[] message)
		{
			var ret = new byte[4 + message.Length];
			BinaryPrimitives.WriteInt32BigEndian(ret, message.Length);
			message.CopyTo(ret, 4);
			return ret;
		}

		private static byte[]? transactSocket(byte[] message)
		{
			var path = Environment.GetEnvironmentVariable("SSH_AUTH_SOCK");
			if (string.IsNullOrWhiteSpace(path))
				return null;

			using var socket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
			socket.Connect(new UnixDomainSocketEndPoint(path));
			using var stream = new NetworkStream(socket);
			stream.Write(frame(message));

			var lenBuf = new byte[4];
			stream.ReadExactly(lenBuf);
			var rsp = new byte[lenBuf.ReadInt32()];
			stream.ReadExactly(rsp);
			return rsp;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct COPYDATASTRUCT
		{
			public UIntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		}

		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "FindWindowW")]
		private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

		private static byte[]? transactPageant(byte[] message)
		{
			if (!OperatingSystem.IsWindows() || message.Length + 4 > AGENT_MAX_MSGLEN)
				return null;

			var hwnd = FindWindow("Pageant", "Pageant");
			if (hwnd == IntPtr.Zero)
				return null;

			// Pageant reads the request from, and writes its reply into, a named shared memory
			// block whose name travels in the WM_COPYDATA message.
			var mapName = "PageantRequest" + Environment.CurrentManagedThreadId.ToString("x8") + Guid.NewGuid().ToString("N");
			using var map = MemoryMappedFile.CreateNew(mapName, AGENT_MAX_MSGLEN);
			using var view = map.CreateViewStream();
			view.Write(frame(message));
			view.Flush();

			var name = Marshal.StringToHGlobalAnsi(mapName);
			try
			{
				var cds = new COPYDATASTRUCT { dwData = (UIntPtr)AGENT_COPYDATA_ID, cbData = mapName.Length + 1, lpData = name };
				if (SendMessage(hwnd, WM_COPYDATA, IntPtr.Zero, ref cds) == IntPtr.Zero)
					return null;
			}
			finally
			{
				Marshal.FreeHGlobal(name);
			}

			view.Position = 0;
			var len = view.ReadInt32();
			if (len <= 0 || len + 4 > AGENT_MAX_MSGLEN)
				return null;
			var rsp = new byte[len];
			view.ReadExactly(rsp);
			return rsp;
		}
		#endregion
	}
}
