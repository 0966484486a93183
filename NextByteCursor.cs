/// <summary>
/// Captures the byte after a given buffer position, or zero when none follows, and reports it
/// multiplied by 16.
/// </summary>
internal struct NextByteCursor {

  private CursorKind _kind;

  private byte _nextByte;



  public NextByteCursor(ref byte[] buffer, uint position) {

    _kind = default(CursorKind);

    // An empty buffer or the last position falls through to zero; with length 4, position 3 fails
    // this test.
    if (position < buffer.Length - 1) {

      _nextByte = buffer[(int)position + 1];

    } else {

      _nextByte = 0;
    }

  }



  /// <summary>
  /// Results range from 0 to 4080.
  /// </summary>
  public int GetScaledByte() {

    return _nextByte * 16;

  }



  public override string ToString() {

    return ResourceStrings.GetString(2078459835) + _nextByte * 16 + ResourceStrings.GetString(2078459795);

  }

}
