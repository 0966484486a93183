using System;
using System.Resources;
using System.Runtime.Serialization;

[Serializable]
class ActivationException : Exception
{
    public ActivationException() : base () { }
    public ActivationException(string message) : base (message) { }
    public ActivationException(string message, System.Exception innerException) : base(message, innerException) { }
    protected ActivationException(SerializationInfo info, StreamingContext context) :base(info, context) { }
}
