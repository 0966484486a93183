using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class DecompressionException : ActivationException
{
    public DecompressionException()
    {
    }

    public DecompressionException(string message) : base(message)
    {
    }

    public DecompressionException(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Needed so the [Serializable] exception can be rebuilt from serialized data.
    /// </summary>
    private DecompressionException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
