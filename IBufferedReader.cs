/*
 * A disposable reader that hands out its data one byte array per ReadBuffer call.
 */
using System;

internal interface IBufferedReader : IDisposable
{
    byte[] ReadBuffer();
}
