/*
 * Disposable wait coordinator that reports readiness and handle count, acquires and releases, and
 * waits on one or several WaitHandles with a millisecond timeout.
 */
using System;
using System.Threading;

internal interface IWaitHandleSet : IDisposable
{
    int GetHandleCount();

    bool IsReady();

    void Acquire();

    void Release();

    void WaitForHandle(WaitHandle waitHandle, int millisecondsTimeout);

    /// <summary>
    /// Reports the outcome as a bool, where WaitForHandle returns nothing.
    /// </summary>
    bool TryWaitForHandle(WaitHandle waitHandle, int millisecondsTimeout);

    int WaitForAny(WaitHandle waitHandleA, WaitHandle waitHandleB, int millisecondsTimeout);

    int WaitForAny(WaitHandle[] waitHandles, int millisecondsTimeout);

    WaitHandle[] SelectHandles(WaitHandle[] waitHandles);

    WaitHandle[] SelectHandles(WaitHandle waitHandleA, WaitHandle waitHandleB);
}
