/*
 * Supplies a current or default XmlDocument and merges a given document under a flag.
 */
using System;
using System.Xml;

internal interface IXmlDocumentProvider : IWaitHandleSet, IDisposable
{
    XmlDocument GetDocument();
    XmlDocument GetDefaultDocument();
    XmlDocument MergeDocument(XmlDocument document, bool option);
}
