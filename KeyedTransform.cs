/*
 * Abstract byte transform that holds a key array given at construction. Block and final-block
 * transformation are left to subclasses, which read the key through GetKey.
 */
using System;

internal abstract class KeyedTransform : ByteTransform
{
  private byte[] key;

  protected KeyedTransform(byte[] key)
  {
    if (key == null)
      throw new ArgumentNullException("cipherMaterial");
    this.SetKey(key);
  }

  /// <summary>
  /// Returns the stored array itself, so any change a subclass makes to it shows in later calls.
  /// </summary>
  protected byte[] GetKey()
  {
    return this.key;
  }

  private void SetKey(byte[] value)
  {
    this.key = value;
  }

  public abstract int TransformBlock(byte[] input, int inputOffset,
    int inputCount, byte[] output, int outputOffset);

  public abstract int TransformFinalBlock(byte[] input, int inputOffset,
    int inputCount, byte[] output, int outputOffset);
}
