/*
 * Holds eight big-number elements in the base keys array, or just two after SetKeys. It exposes
 * them through positional getters and lazily creates one Sha1Digest provider that Dispose
 * releases. The six-value constructor derives the sixth and seventh elements from the third,
 * fourth and fifth.
 */
using System;
using System.Security.Cryptography;
using System.Text;

internal sealed class CurveElementSet : AsymmetricOperator, IDisposable {
	private Sha1Digest digest;
	private bool disposed;

	public CurveElementSet() {
	}

	public CurveElementSet(byte[] data) : base(data) {
		// Byte-array input must decode to exactly eight elements.
		if (this.keys.Length != 8) {
			throw new InvalidOperationException(ResourceStrings.GetString(23519073));
		}
	}

	public CurveElementSet(ByteBuffer first, ByteBuffer second, ByteBuffer third, ByteBuffer fourth, ByteBuffer fifth, ByteBuffer eighth) {
		this.keys = new ByteBuffer[8];
		this.keys[0] = first;
		this.keys[1] = second;
		this.keys[2] = third;
		this.keys[3] = fourth;
		this.keys[4] = fifth;
		// The sixth element is third mod (fourth − 1), and the seventh is third mod (fifth − 1).
		// For example, third 17 and fourth 5 give 17 mod 4 = 1.
		this.keys[5] = ReduceModulo(third, fourth);
		this.keys[6] = ReduceModulo(third, fifth);
		this.keys[7] = eighth;
	}

	public ByteBuffer GetFirstElement() {
		return this.keys[0];
	}

	public ByteBuffer GetSecondElement() {
		return this.keys[1];
	}

	public ByteBuffer GetThirdElement() {
		// After SetKeys the array holds only two entries, so the third through eighth getters
		// return an empty buffer instead of indexing past the end.
		if (this.keys.Length > 2) {
			return this.keys[2];
		}

		return ByteBuffer.GetEmpty();
	}

	public ByteBuffer GetFourthElement() {
		if (this.keys.Length > 3) {
			return this.keys[3];
		}

		return ByteBuffer.GetEmpty();
	}

	public ByteBuffer GetFifthElement() {
		if (this.keys.Length > 4) {
			return this.keys[4];
		}

		return ByteBuffer.GetEmpty();
	}

	public ByteBuffer GetSixthElement() {
		if (this.keys.Length > 5) {
			return this.keys[5];
		}

		return ByteBuffer.GetEmpty();
	}

	public ByteBuffer GetSeventhElement() {
		if (this.keys.Length > 6) {
			return this.keys[6];
		}

		return ByteBuffer.GetEmpty();
	}

	public ByteBuffer GetEighthElement() {
		if (this.keys.Length > 7) {
			return this.keys[7];
		}

		return ByteBuffer.GetEmpty();
	}

	/// <summary>
	/// The key size is the bit length of the first element.
	/// </summary>
	public override int GetKeySize() {
		return this.GetFirstElement().GetBitLength();
	}

	/// <summary>
	/// The digest is built once and cached, so repeated calls share one instance until Dispose
	/// clears it.
	/// </summary>
	protected override MacAlgorithm CreateProvider() {
		if (this.digest == null) {
			this.digest = new Sha1Digest(this);
		}

		return this.digest;
	}

	/// <summary>
	/// The order here is second then first, which is the reverse of storage. SetKeys swaps them
	/// back, so SetKeys(GetKeys()) restores the first and second elements in place.
	/// </summary>
	public override ByteBuffer[] GetKeys() {
		return new ByteBuffer[] { this.GetSecondElement(), this.GetFirstElement() };
	}

	/// <summary>
	/// This replaces the whole array with two entries, dropping elements three to eight.
	/// </summary>
	public override void SetKeys(ByteBuffer[] values) {
		if (values.Length != 2) {
			throw new InvalidOperationException(ResourceStrings.GetString(23519073));
		}

		this.keys = new ByteBuffer[] { values[1], values[0] };
	}

	/// <summary>
	/// The modulus is reduced by one before taking the remainder.
	/// </summary>
	private static ByteBuffer ReduceModulo(ByteBuffer value, ByteBuffer modulus) {
		ByteBuffer reduced = modulus - new ByteBuffer(1);
		return (value % reduced);
	}

	public void Dispose() {
		DisposeResources(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// disposed is only set on the Dispose path, so a later Dispose call still runs once even if
	/// the finalizer ran first.
	/// </summary>
	protected void DisposeResources(bool disposing) {
		if (this.disposed) {
			return;
		}
		if (disposing) {
			Sha1Digest current = this.digest;
			if (current != null) {
				current.Dispose();
				this.digest = null;
			}
			this.disposed = true;
		}
	}

	~CurveElementSet() {
		DisposeResources(false);
	}
}
