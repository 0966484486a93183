/*
 * Small contracts and two delegate types: a locator resolved against an IAsyncSession, a
 * disposable byte source, a typed value provider and a bounds provider.
 */
using System;

internal interface IResourceLocator
{
    ResolveState Resolve(IAsyncSession session);
    string[] GetNames();
    string GetName();
}

internal interface IByteSource : IDisposable
{
    byte[] ReadBytes();
}

internal interface IValueProvider<T>
{
    T GetValue();
}

internal interface IResourceProvider
{
    BoundingBox GetBounds();
}

internal delegate void StreamWriteHandler(string name, System.IO.Stream stream);

internal delegate void ObjectEventHandler(object sender, GraphicsCanvas canvas);
