/*
 * Wraps a capture source in a service whose XML work is done by a provider object created during
 * initialization. The public constructors differ only in where the source comes from: a
 * caller-supplied source is marked as not owned, while one built here from an address, port, name
 * and value or parameters is marked as owned. The timeout starts infinite and strict mode starts
 * on. OnInitialize creates and acquires the provider, OnStart releases it, and every document
 * method delegates to it, so those methods need OnInitialize to have run first.
 */
using System;
using System.Xml;

internal sealed class DocumentService : ServiceBase
{
    /// <summary>
    /// Milliseconds, where -1 (Timeout.Infinite) means no limit; SetTimeout keeps it within -1 to
    /// int.MaxValue.
    /// </summary>
    private int timeoutMilliseconds;

    /// <summary>
    /// Null until OnInitialize and again after Dispose.
    /// </summary>
    private IXmlDocumentProvider engine;

    private bool strictMode;

    public DocumentService(CaptureFileBase source)
      : this(source, false)
    {
    }

    /// <summary>
    /// The CaptureWriter built here is owned by this service, hence true.
    /// </summary>
    public DocumentService(
      string address,
      int port,
      string name,
      string value)
      : this(new CaptureWriter(address, port, name, value), true)
    {
    }

    public DocumentService(
      string address,
      string name,
      string value)
      : this(address, CaptureFileBase.DefaultPort, name, value)
    {
    }

    public DocumentService(
      string address,
      int port,
      string name,
      params Parameter[] parameters)
      : this(new SeriesDefinition(address, port, name, parameters), true)
    {
    }

    public DocumentService(
      string address,
      string name,
      params Parameter[] parameters)
      : this(address, CaptureFileBase.DefaultPort, name, parameters)
    {
    }

    private DocumentService(
      CaptureFileBase source,
      bool ownsSource)
      : this(source, ownsSource, new DefaultPolicy())
    {
    }

    /// <summary>
    /// All constructors end here, so these defaults hold for every instance.
    /// </summary>
    internal DocumentService(
      CaptureFileBase source,
      bool ownsSource,
      IServiceFactory policy)
      : base(source, ownsSource, policy)
    {
        this.timeoutMilliseconds = System.Threading.Timeout.Infinite;
        this.SetStrictMode(true);
    }

    public TimeSpan GetTimeout()
    {
        return TimeSpan.FromMilliseconds((double)this.timeoutMilliseconds);
    }

    public void SetTimeout(TimeSpan timeout)
    {
        double totalMilliseconds = timeout.TotalMilliseconds;
        // -1 is allowed as the infinite value, and the cast truncates, so 1.7 ms is stored as 1.
        if (totalMilliseconds < -1.0 || totalMilliseconds > (double)int.MaxValue)
            throw new ArgumentOutOfRangeException(ResourceStrings.GetString(23504604), ResourceStrings.GetString(23508372));
        this.timeoutMilliseconds = (int)totalMilliseconds;
    }

    public XmlDocument GetPrimaryDocument()
    {
        // Throws NullReferenceException if called before OnInitialize has set the provider.
        return this.engine.GetDocument();
    }

    public XmlDocument GetSecondaryDocument()
    {
        return this.engine.GetDefaultDocument();
    }

    public bool GetStrictMode()
    {
        return this.strictMode;
    }

    public void SetStrictMode(bool value)
    {
        this.strictMode = value;
    }

    public XmlDocument ApplyTransform(XmlDocument document)
    {
        // Strict mode is read on each call, so SetStrictMode takes effect at the next merge.
        return this.engine.MergeDocument(document, this.GetStrictMode());
    }

    public XmlDocument ApplyTransform(string xml)
    {
        XmlDocument xmlDocument = new XmlDocument();
        // Malformed XML throws here, before the provider is used.
        xmlDocument.LoadXml(xml);
        return this.ApplyTransform(xmlDocument);
    }

    public XmlDocument ApplyDefaultTransform()
    {
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(ResourceStrings.GetString(23504590));
        return this.engine.MergeDocument(xmlDocument, this.GetStrictMode());
    }

    protected override void OnInitialize()
    {
        base.OnInitialize();
        // The timeout is passed by value at creation, so SetTimeout calls made after
        // initialization do not reach this provider.
        this.engine = this.GetEngineFactory().CreateXmlProvider(this.GetSource(), this.timeoutMilliseconds);
        this.engine.Acquire();
    }

    protected override void OnStart()
    {
        base.OnStart();
        this.engine.Release();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // The provider is disposed only on explicit disposal; nulling it makes a second Dispose
        // skip this step.
        if (!disposing || this.engine == null)
            return;
        this.engine.Dispose();
        this.engine = null;
    }
}
