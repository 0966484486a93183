/*
 * Declares an exception type with no extra state, whose constructors each pass their arguments to
 * Exception unchanged.
 */
using System;
using System.Runtime.Serialization;

[System.Serializable]
class OperationException2 : Exception{
    public OperationException2() { }
    public OperationException2(string message) : base(message) { }
    public OperationException2(string message, Exception inner) : base(message, inner) { }
    /// <summary>
    /// Restores the message and inner exception from serialized data when a formatter deserializes
    /// the exception.
    /// </summary>
    protected OperationException2(
      SerializationInfo info,
      StreamingContext context) : base(info, context) { }
}
