/*
 * Async result that yields a sequence of remote entries and also tracks an integer step, set
 * through AdvanceTo and read through CurrentStep.
 */
#pragma warning disable 436
using System;

sealed class EnumerationAsyncResult
    : AsyncResult<global::System.Collections.Generic.IEnumerable<RemoteEntry>>
{
    private int currentStep;

    public EnumerationAsyncResult(AsyncCallback callback, object state)
        : base(callback, state)
    {
    }

    public int CurrentStep()
    {
        return currentStep;
    }

    private void SetCurrentStep(int value)
    {
        currentStep = value;
    }

    internal void AdvanceTo(int step)
    {
        SetCurrentStep(step);
    }
}
