/*
 * Maps integer keys to strings by decoding entries from a manifest resource stream and caches each
 * result in a concurrent dictionary. The static constructor inspects the caller's stack frame to
 * fold a seed and set probeFlags. On the first Resolve, under the lock, the stream is opened, a
 * shared key or key length is read, the public key token is taken, and streamKey is derived from
 * the seed, the clock and a number sequence. Each lookup seeks to an offset computed from the key,
 * reads a key, a header word and a payload, then undoes an XOR key stream, an optional token XOR
 * and optional compression.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;

internal static partial class ResourceStrings
{
	/// <summary>
	/// Entry key length used when the header gives no shared key; -1 means each entry stores its
	/// own length.
	/// </summary>
	static short fixedKeyLength;

	/// <summary>
	/// Accumulates the caller checks in Resolve, and its value chooses between the normal decode, a
	/// fixed three-character result and a numeric fallback string.
	/// </summary>
	static int state;

	/// <summary>
	/// Key read once from the stream header; when set, every entry uses it instead of reading its
	/// own.
	/// </summary>
	static byte[] sharedKey;

	/// <summary>
	/// Public key token of the executing assembly, or null when the token is empty.
	/// </summary>
	static byte[] publicKeyToken;

	/// <summary>
	/// Null before the first lookup and again after release, which makes the next Resolve run setup
	/// again.
	/// </summary>
	static BinaryStreamReader reader;

	/// <summary>
	/// Set by the static constructor from the caller inspection, then consumed and zeroed during
	/// setup.
	/// </summary>
	static int seed;

	/// <summary>
	/// Holds resolved strings and also serves as the lock object for setup and entry reads.
	/// </summary>
	static ConcurrentDictionary<int, string> cache;

	/// <summary>
	/// Derived once during setup and used to locate entries and unmask per-entry key bytes.
	/// </summary>
	static int streamKey;

	/// <summary>
	/// Records what kind of caller the static constructor saw; setup overwrites state when none of
	/// the checked bits are set.
	/// </summary>
	static ProbeFlags probeFlags;

	[MethodImpl(MethodImplOptions.NoInlining)]
	static ResourceStrings()
	{
		int seedValue;
		int baseKey = -2053960516;
		int skip;
		int offsetKey = baseKey + -1894385232;
		cache = new ConcurrentDictionary<int, string>();
		skip = 2;
		StackFrame frame;
		// Skips two frames and takes frame 0 of that trace; if that frame is null, a full trace is
		// taken and frame 1 is used instead.
		StackTrace trace = new StackTrace(skip, false);
		skip -= 2;
		frame = trace.GetFrame(skip);
		int frameIndex = skip;
		if (frame == null)
		{
			trace = new StackTrace();
			frameIndex = 1;
			frame = trace.GetFrame(frameIndex);
		}

		seedValue = -~-~-~~-~(-215699295 ^ baseKey ^ offsetKey) ^ -~~-~-~-~(2086378441 + baseKey - offsetKey);

		MethodBase method = frame != null ? frame.GetMethod() : null;

		if (frame != null)
		{
			seedValue ^= -~~-~-~-~(2139096653 - baseKey ^ offsetKey);
		}

		Type declaringType = method != null ? method.DeclaringType : null;

		// Three caller cases fold different constants into the seed: a RuntimeMethodHandle caller,
		// a frame with no declaring type (split further by HasTrustedCaller), and an ordinary
		// method.
		if (declaringType == typeof(RuntimeMethodHandle))
		{
			probeFlags = ProbeFlags.RuntimeInvoke | probeFlags;

			seedValue ^= (baseKey ^ 1858465799) + offsetKey + skip;
		}
		else
		{
			if (declaringType == null)
			{
				if (HasTrustedCaller(trace, frameIndex))
				{
					seedValue ^= -~~-~-~-(-~~(-1894409270 + baseKey - offsetKey)) - skip;

					probeFlags |= ProbeFlags.MySignature;
				}
				else
				{
					seedValue ^= ~-(-~~-~-~(1894348183 - baseKey + offsetKey));

					probeFlags = ProbeFlags.UnknownCaller | probeFlags;
				}
			}
			else
			{
				seedValue ^= -~~-~-~-~(1858447561 ^ baseKey ^ offsetKey) - skip;
				probeFlags = ProbeFlags.MySignature | probeFlags;
			}
		}

		// The value is added rather than assigned, so the seed keeps any value it already held.
		seed = seedValue + seed;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static string GetString(int key)
	{
		string cached;
		// A cache hit returns without taking the lock; a miss goes to Resolve, which stores the
		// result unless the entry's header says not to.
		if (cache.TryGetValue(key, out cached))
		{
			return cached;
		}
		return Resolve(key);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static string Resolve(int key, bool cacheResult = true)
	{
		int baseKey = 2129399939;
		int offsetKey = baseKey + 1419247797;

		int packed, streamSeed;
		StringBuilder builder;
		string result = null;
		bool redirected = false;
		// Loops only to follow a redirect entry: the key is replaced and the cache is checked
		// again before the stream is read.
		while (true)
		{
			if (redirected && cache.TryGetValue(key, out result))
			{
				return result;
			}
			byte[] payload;
			int skip, length, i, position, check, hashState, keyIndex;
			bool unexpectedCaller;
			int charIndex;
			StackFrame callerFrame;
			byte[] entryKey;
			int entryOffset;
			StackTrace callerTrace;
			byte[] plain, redirect;
			int plainLength;
			byte tokenByte;
			IItemEnumerator<int> sequenceEnumerator;
			int expectedState;
			byte[] cipher;
			ushort keyStream;
			char[] fallbackChars;
			uint generator;
			int header;
			byte previous;
			int mixer, callerIndex;
			byte[] entryKeyBytes;
			short entryKeyLength;
			byte current;
			byte[] tokenKey;
			MethodBase callerMethod;
			Assembly callingAssembly;
			Type callerType;
			int cipherLength, currentState;
			short sharedKeyLength;
			char[] narrowChars;
			Assembly executingAssembly;
			byte salt;
			ConcurrentDictionary<int, string> syncRoot;
			int sequenceValue;
			byte keyByte;
			int initialSeed, adjustedSeed;
			bool lockTaken = false;
			syncRoot = cache;
			AssemblyName assemblyName;
			long ticks;
			Stream resourceStream;
			int scrambled;
			bool isNarrow, isCompressed;
			int mixed;
			int seedCopy;
			try
			{
				// Setup and the entry reads share one lock because they all move the single
				// stream's Position.
				Monitor.Enter(syncRoot, ref lockTaken);
				if (reader == null)
				{
					executingAssembly = Assembly.GetExecutingAssembly();
					callingAssembly = Assembly.GetCallingAssembly();

					state |= (-1385123015 ^ baseKey) - offsetKey;

					Assembly resourceAssembly = executingAssembly;
					builder = new StringBuilder();
					packed = -881713323 - baseKey + offsetKey;
					// Each packed int supplies two characters of the resource name, and the last
					// two pairs append the low half first.
					builder.Append((char) (packed >> 16)).Append((char) packed);
					packed = (baseKey ^ -1922752062) - offsetKey;
					builder.Append((char) (packed >> 16)).Append((char) packed);
					packed = -845939130 + baseKey + offsetKey;
					builder.Append((char) (packed >> 16)).Append((char) packed);
					packed = (baseKey ^ -1922817597) - offsetKey;
					builder.Append((char) (packed >> 16)).Append((char) packed);
					packed = 1920156097 - baseKey ^ offsetKey;
					builder.Append((char) (packed >> 16)).Append((char) packed);
					packed = baseKey + -845611441 + offsetKey;
					builder.Append((char) packed).Append((char) (packed >> 16));
					packed = -1922293327 ^ baseKey ^ offsetKey;
					builder.Append((char) packed).Append((char) (packed >> 16));
					resourceStream = resourceAssembly.GetManifestResourceStream(builder.ToString());
					// The string table is not shipped: without it each key reads as its decimal digits.
					if (resourceStream == null)
					{
						return key.ToString(System.Globalization.CultureInfo.InvariantCulture);
					}

					// Repeats the caller inspection from the static constructor but folds the
					// outcome into state instead of the seed.
					skip = 2;
					callerTrace = new StackTrace(skip, false);

					state ^= -1419241327 - baseKey + offsetKey | skip;

					skip -= 2;

					callerFrame = callerTrace.GetFrame(skip);
					callerIndex = skip;
					if (callerFrame == null)
					{
						callerTrace = new StackTrace();
						callerIndex = 1;
						callerFrame = callerTrace.GetFrame(callerIndex);
					}

					callerMethod = callerFrame != null ? callerFrame.GetMethod() : null;

					state ^= skip + (1419247925 + baseKey ^ offsetKey);

					callerType = callerMethod != null ? callerMethod.DeclaringType : null;

					if (callerFrame == null)
					{
						state ^= 1383299694 - baseKey - offsetKey;
					}

					unexpectedCaller = callerType == typeof(RuntimeMethodHandle);

					state ^= -1385692901 ^ baseKey ^ offsetKey;

					if (!unexpectedCaller)
					{
						unexpectedCaller = callerType == null;
						if (unexpectedCaller)
						{
							if (HasTrustedCaller(callerTrace, callerIndex))
							{
								unexpectedCaller = false;
							}
							else
							{
								state ^= -1419028514 - baseKey + offsetKey;
							}
						}
					}

					// Flips bit 5 of state when the caller-check result equals whether a trace
					// exists.
					if (unexpectedCaller == (callerTrace != null))
					{
						state = (1 << 5) ^ state;
					}

					state ^= -1385686819 ^ baseKey ^ offsetKey | skip + 1;

					reader = new BinaryStreamReader(resourceStream);
					// The header begins with a masked 16-bit length; zero means no shared key and
					// a masked fixed key length follows, otherwise that many shared key bytes are
					// read.
					sharedKeyLength = (short) (reader.ReadInt16() ^ (short) (-~~-(-~-~~(1419252174 + baseKey - offsetKey))));
					if (sharedKeyLength == 0)
					{
						fixedKeyLength = (short) (reader.ReadInt16() ^ (short) (-~~-(-~~-~-~((1385177278 ^ baseKey) + offsetKey))));
					}
					else
					{
						sharedKey = reader.ReadBytes(sharedKeyLength);
					}
					callingAssembly = executingAssembly;
					assemblyName = GetAssemblyName(callingAssembly);

					publicKeyToken = GetPublicKeyToken(assemblyName);

					// The constructor's seed is taken once and reset to zero, then the low 32 bits
					// of the clock ticks are mixed in.
					streamSeed = seed;
					seed = 0;
					ticks = Clock.GetTicks();

					streamSeed ^= (int) (uint) ticks;

					streamSeed ^= 1845287574 - baseKey ^ offsetKey;

					streamSeed ^= (baseKey ^ 1359965034) - offsetKey;

					mixer = -1419247680 - baseKey + offsetKey;
					seedCopy = streamSeed;
					hashState = seedCopy;
					initialSeed = hashState;
					IItemEnumerable<int> sequence = new zi.NumberSequence(baseKey ^ 1385692741 | offsetKey) {Seed = initialSeed};
					sequenceEnumerator = sequence.GetEnumerator();
					try
					{
						// Each sequence value is folded into hashState, and mixer shrinks by a
						// shift of hashState at each step, so the result depends on every value in
						// order.
						while (sequenceEnumerator.Advance())
						{
							sequenceValue = sequenceEnumerator.CurrentValue();
							hashState ^= sequenceValue - mixer;
							mixer -= 3 + hashState >> 8;
						}
					}
					finally
					{
						if (sequenceEnumerator != null)
						{
							sequenceEnumerator.Release();
						}
					}

					mixed = hashState;
					scrambled = (-1419242504 - baseKey + offsetKey) * mixed % (baseKey ^ -1395700650 ^ offsetKey);

					streamSeed ^= (1382729593 ^ baseKey) + offsetKey + ~-(-~~-~-~(-1383080080 + baseKey ^ offsetKey));

					adjustedSeed = baseKey + -629111401 + offsetKey + scrambled ^ (865398587 - baseKey ^ offsetKey);

					streamSeed ^= ~-~-(-~-~~-~(-2050314728 - baseKey + offsetKey));

					streamSeed = adjustedSeed + streamSeed;
					streamKey = streamSeed;

					state = state & (1569709511 + baseKey ^ offsetKey) ^ (-1385678017 ^ baseKey) - offsetKey;

					// If the constructor set none of the masked probeFlags bits, state is
					// overwritten with a fixed value.
					if (((int) probeFlags & ~-~-(-~~-~(baseKey + -1383080398 + offsetKey))) == 0)
					{
						state = -1385649663 ^ baseKey ^ offsetKey;
					}
				}
				else
				{
					streamSeed = streamKey;
				}

				// When state equals this value, a fixed three-character string is returned without
				// reading the entry.
				if (state == -1383036417 + baseKey + offsetKey)
				{
					fallbackChars = new char[3];
					fallbackChars[0] = (char) ((baseKey ^ -1385692909) - offsetKey);
					fallbackChars[1] = '0';
					fallbackChars[2] = (char) (1383080419 - baseKey ^ offsetKey);
					result = new string(fallbackChars);

					return result;
				}
				// The entry offset is the key masked with constants and streamSeed, so each key
				// maps directly to a stream position.
				entryOffset = key ^ -1515862673 + baseKey + offsetKey ^ streamSeed;
				entryOffset ^= baseKey ^ -1145916778 ^ offsetKey;
				reader.GetStream().Position = entryOffset;
				if (sharedKey != null)
				{
					entryKey = sharedKey;
				}
				else
				{
					if (fixedKeyLength == -1)
					{
						entryKeyLength = (short) (reader.ReadInt16() ^ baseKey + -1383089446 + offsetKey ^ entryOffset);
					}
					else
					{
						entryKeyLength = fixedKeyLength;
					}
					if (entryKeyLength == 0)
					{
						entryKey = null;
					}
					else
					{
						entryKey = reader.ReadBytes(entryKeyLength);
						for (keyIndex = 0; keyIndex != entryKey.Length; keyIndex++)
						{
							// Each key byte is XORed with one byte of streamKey, cycling from low
							// to high; for example, index 5 uses bits 8 to 15.
							entryKey[keyIndex] ^= (byte) (streamKey >> ((3 & keyIndex) << 3));
						}
					}
				}
				// The masked length word doubles as a header: one value marks a redirect,
				// otherwise flag bits select narrow text, compression and no-cache, and the masked
				// remainder is the payload length.
				length = reader.ReadInt32() ^ entryOffset ^ ~-(-~-~-~~-~(-1001348263 - baseKey - offsetKey)) ^ streamSeed;
				if (length == (baseKey ^ 1385692741 | offsetKey))
				{
					redirect = reader.ReadBytes(4);
					key = -558932265 + baseKey ^ offsetKey ^ streamSeed;
					// Four bytes are reordered into a new key and XORed with a negated masked
					// seed, and the loop then retries with that key.
					key = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -key;
					redirected = true;
					continue;
				}
				expectedState = -1417639983 - baseKey + offsetKey;
				currentState = state;
				header = length;
				check = currentState - 12;
				length &= -1567097276 ^ baseKey ^ offsetKey;
				// Only the raw bytes are read under the lock; the decoding below runs without it.
				payload = reader.ReadBytes(length);
				tokenKey = publicKeyToken;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(syncRoot);
				}
			}
			isNarrow = (header & -882376885 - baseKey + offsetKey) != 0;
			isCompressed = (header & (baseKey ^ 1835532731) - offsetKey) != 0;
			bool skipCache = (header & (-728235851 + baseKey ^ offsetKey)) != 0;

			byte[] keyBytes = entryKey;
			cipher = payload;

			entryKeyBytes = keyBytes;
			// A linear congruential generator is seeded from key bytes 0 and 2 plus a value built
			// from the payload length and key byte 1, and each step yields 16 bits that serve two
			// output bytes.
			salt = entryKeyBytes[1];
			cipherLength = cipher.Length;
			previous = (byte) (11 + cipherLength ^ 7 + salt);
			generator = (entryKeyBytes[0] | (uint) entryKeyBytes[2] << 8) + ((uint) previous << 3);
			keyStream = 0;
			position = 0;
			while (position < cipherLength)
			{
				if ((position & 1) == 0)
				{
					generator = generator * (uint) ((baseKey ^ 1385374278) + offsetKey) + (uint) (1385611390 - baseKey - offsetKey);
					keyStream = (ushort) (generator >> 16);
				}
				keyByte = (byte) keyStream;
				keyStream >>= 8;
				current = cipher[position];
				// Each output byte also depends on the previous cipher byte, so decoding must run
				// in order from the first byte.
				cipher[position] = (byte) (current ^ salt ^ 3 + previous ^ keyByte);
				position++;
				previous = current;
			}
			payload = cipher;

			// The XOR applies when a token exists and state matches, or when no token exists and
			// state does not; each byte is then XORed with a token byte rotated left by 3, cycling
			// through 8 token bytes.
			if (tokenKey != null != !(expectedState == currentState))
			{
				for (i = 0; i < length; i++)
				{
					tokenByte = tokenKey[7 & i];
					tokenByte = (byte) (tokenByte << 3 | tokenByte >> 5);
					payload[i] = (byte) (payload[i] ^ tokenByte);
				}
			}
			if (!isCompressed)
			{
				plain = payload;
				plainLength = length;
			}
			else
			{
				// A compressed payload starts with a 4-byte output length in a shuffled byte
				// order; for example, bytes 00 00 0A 00 at positions 0 to 3 give 10.
				plainLength = payload[2] | payload[0] << 16 | payload[3] << 8 | payload[1] << 24;
				plain = new byte[plainLength];
				Decompress(payload, 4, plain);
			}
			// Narrow text maps each byte to one char; otherwise, or when the state check failed,
			// the bytes are read as UTF-16 little-endian.
			if (isNarrow && check == expectedState - 12)
			{
				narrowChars = new char[plainLength];
				for (charIndex = 0; charIndex < plainLength; charIndex++)
				{
					narrowChars[charIndex] = (char) plain[charIndex];
				}
				result = new string(narrowChars);
			}
			else
			{
				result = Encoding.Unicode.GetString(plain, 0, plain.Length);
			}
			check += (baseKey + 1419247812 ^ offsetKey) + (3 & check) << 5;
			// When the state check fails, the decoded text is replaced by a number derived from
			// length, key and check, formatted with a one-character format string.
			if (check != expectedState - 12 + (-1419247670 - baseKey + offsetKey + (expectedState - 12 & 3) << 5))
			{
				int number = length + key ^ baseKey + 1420184365 - offsetKey ^ check & -1419246504 - baseKey + offsetKey;
				builder = new StringBuilder();
				packed = baseKey + 1419247837 ^ offsetKey;
				builder.Append((char) (byte) packed);
				result = number.ToString(builder.ToString());
			}
			if (!skipCache & cacheResult)
			{
				// Interning before caching means repeated lookups return the same string instance.
				result = string.Intern(result);

				cache[key] = result;

				// Once the cache reaches a set count, the stream is closed, the reader and keys
				// are dropped, and a later miss runs setup again.
				if (cache.Count == (baseKey ^ -1385690293) - offsetKey)
				{
					lock (cache)
					{
						reader.Release();
						reader = null;
						sharedKey = null;
						publicKeyToken = null;
					}
				}
			}
			return result;
		}
	}

	static AssemblyName GetAssemblyName(Assembly assembly)
	{
		try
		{
			// If GetName throws, the name is rebuilt from FullName.
			return assembly.GetName();
		}
		catch
		{
			return new AssemblyName(assembly.FullName);
		}
	}

	static byte[] GetPublicKeyToken(AssemblyName name)
	{
		byte[] token = name.GetPublicKeyToken();
		// An empty token is treated as none, so callers only need to test for null.
		if (token != null && token.Length == 0)
		{
			token = null;
		}
		return token;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static bool HasTrustedCaller(StackTrace trace, int index)
	{
		Assembly assembly = null;
		// Starts at the frame after index; that frame passes if its assembly's token is 8 bytes
		// long and its first and last bytes match fixed values.
		index++;
		StackFrame frame = trace.GetFrame(index);
		if (frame != null)
		{
			MethodBase method = frame.GetMethod();
			Type type = method != null ? method.DeclaringType : null;
			assembly = type != null ? type.Assembly : null;
		}

		if (assembly != null)
		{
			AssemblyName name = GetAssemblyName(assembly);

			byte[] token = GetPublicKeyToken(name);
			if (token != null && token.Length == 8 && token[0] == 183 && token[7] == 137)
			{
				return true;
			}
		}
		// Failing that, any later frame declared in this class's own assembly also passes.
		while ((frame = trace.GetFrame(++index)) != null)
		{
			MethodBase frameMethod = frame.GetMethod();
			Type frameType = frameMethod != null ? frameMethod.DeclaringType : null;
			assembly = frameType != null ? frameType.Assembly : null;
			if (assembly != null && assembly == typeof(ResourceStrings).Assembly)
				return true;
		}
		return false;
	}

	static void Decompress(byte[] source, int offset, byte[] output)
	{
		int outPos = 0;
		int mask, copyFrom;
		int flags = 0;
		// Because mask starts at 128, the first shift reaches 256 and a flag byte is read before
		// any item; after that, a flag byte precedes each group of eight items.
		mask = 128;

		int outLength = output.Length;
		while (outPos < outLength)
		{
			if ((mask = mask << 1) == 256)
			{
				mask = 1;
				flags = source[offset++];
			}
			if ((flags & mask) != 0)
			{
				// The count is the top 6 bits of the first byte plus 3, and the distance is the
				// low 10 bits of both bytes; for example, 0x08 0x05 copies 5 bytes from 5 back.
				int count = (source[offset] >> 2) + 3;

				int distance = ((source[offset] << 8 | source[offset + 1]) & 1023);
				offset += 2;

				copyFrom = outPos - distance;
				// A distance that reaches before the start stops decoding and leaves the rest of
				// the output as zeros.
				if (copyFrom < 0)
				{
					return;
				}

				// Copying byte by byte lets a distance shorter than the count repeat recent
				// output, and the copy stops at the end of the output.
				while (--count >= 0 && outPos < outLength)
				{
					output[outPos++] = output[copyFrom++];
				}
			}
			else
			{
				output[outPos++] = source[offset++];
			}
		}
	}

	/// <summary>
	/// Little-endian reader over the resource stream, with a 4-byte scratch buffer for integers.
	/// </summary>
	sealed class BinaryStreamReader
	{
		Stream stream;

		byte[] buffer;

		public BinaryStreamReader(Stream input)
		{
			stream = input;
			buffer = new byte[4];
		}

		public Stream GetStream()
		{
			return stream;
		}

		public short ReadInt16()
		{
			FillBuffer(2);

			return (short) (buffer[0] | buffer[1] << 8);
		}

		public int ReadInt32()
		{
			FillBuffer(4);

			return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
		}

		static void ThrowEndOfStream()
		{
			throw new EndOfStreamException();
		}

		void FillBuffer(int count)
		{
			int filled = 0;

			int read = 0;
			if (count == 1)
			{
				read = stream.ReadByte();
				if (read == -1)
				{
					ThrowEndOfStream();
				}
				buffer[0] = (byte) read;
				return;
			}
			// Loops because Stream.Read may return fewer bytes than asked, and a zero read throws
			// EndOfStreamException.
			do
			{
				read = stream.Read(buffer, filled, count - filled);
				if (read == 0)
				{
					ThrowEndOfStream();
				}
				filled += read;
			} while (filled < count);
		}

		public void Release()
		{
			// Closes the stream and drops the buffer, which leaves the reader unusable afterwards.
			Stream current = stream;

			stream = null;

			if (current != null)
			{
				current.Close();
			}

			buffer = null;
		}

		public byte[] ReadBytes(int count)
		{
			if (count < 0)
			{
				throw new ArgumentOutOfRangeException();
			}
			byte[] result = new byte[count];

			int total = 0;
			do
			{
				int read = stream.Read(result, total, count);
				if (read == 0)
				{
					break;
				}
				total += read;
				count -= read;
			} while (count > 0);
			// Unlike FillBuffer, running out of data here returns a shorter array instead of
			// throwing.
			if (total != result.Length)
			{
				byte[] trimmed = new byte[total];

				Buffer.BlockCopy(result, 0, trimmed, 0, total);

				result = trimmed;
			}
			return result;
		}
	}
}
