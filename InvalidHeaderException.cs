using System;

/// <summary>
/// Thrown when the bytes read do not match the header that was expected.
/// </summary>
[Serializable]
internal sealed class InvalidHeaderException : DataFormatException
{
    public InvalidHeaderException(string message)
        : base(message)
    {
    }
}
