using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

/// <summary>
/// The fixed Guid gives this exception type a stable identity when it is exposed to COM.
/// </summary>
[Serializable]
[Guid("ebc25cf6-9120-4283-b972-0e5520d0000A")]
internal sealed class ProcessingException : DataFormatException
{
    public ProcessingException()
    {
    }

    public ProcessingException(string message)
        : base(message)
    {
    }

    public ProcessingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    /// <summary>
    /// The private serialization constructor lets the sealed exception be deserialized.
    /// </summary>
    private ProcessingException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
