/*
 * Exception derived from ActivationException that adds no state; each constructor forwards its
 * message, inner exception or serialization data to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class OperationException : ActivationException
{
    public OperationException()
    {
    }

    public OperationException(string message)
        : base(message)
    {
    }

    public OperationException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    protected OperationException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
