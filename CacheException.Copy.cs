/*
 * Declares a sealed exception type over AppException whose constructors pass the message, inner
 * exception or serialization data straight to the base.
 */
using System;
using System.Runtime.InteropServices;

[Serializable, Guid("ebc25cf6-9120-4283-b972-0e5520d0000A")]
internal sealed class CacheException : AppException {
    public CacheException() {
    }
    public CacheException(string message) : base(message) {
    }
    public CacheException(string message, Exception innerException) : base(message, innerException) {
    }
    /// <summary>
    /// The runtime calls this constructor when deserializing the exception.
    /// </summary>
    protected CacheException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
    }
}
