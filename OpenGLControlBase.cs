using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using SharpGL;
using ZedGraph;
using Timer = System.Windows.Forms.Timer;

/// <summary>
/// Packet that carries one UTF-8 name after the fields of its base message. Its kind is always
/// Extended.
/// </summary>
internal abstract class NamedPacket2 : DispatchableMessage
{
    private byte[] nameBytes;

    private string name;

    protected NamedPacket2(uint version, uint requestId, Action<ConnectionInfo> callback, string name) : base(version, requestId, callback)
    {
        SetName(name);
    }

    public override PacketKind GetKind()
    {
        return PacketKind.Extended;
    }

    public string GetName()
    {
        return name;
    }

    private void SetName(string value)
    {
        name = value;
        // The name is encoded once here, so the capacity estimate and the written bytes use the
        // same array. A null name throws at this point.
        nameBytes = BinaryCodec.Utf8.GetBytes(value);
    }

    protected override int GetInitialCapacity()
    {
        // Reserves 4 bytes plus the encoded name on top of the base size. This is only the
        // starting capacity, not a limit on what is written.
        return base.GetInitialCapacity() + 4 + nameBytes.Length;
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        WriteBlob(nameBytes);
    }
}

/// <summary>
/// Result and progress data for a single file operation. Every field can also be set after
/// construction.
/// </summary>
internal class FileEventArgs : EventArgs
{
    private int errorCode;

    private bool failed;

    private ArchiveEntry metadata;

    private ErrorInfo2 source;

    private string path;

    private long offset;

    private long length;

    internal FileEventArgs()
    {
    }

    internal FileEventArgs(string path, ErrorInfo2 source)
    {
        this.path = path;
        this.source = source;
    }

    public int GetErrorCode()
    {
        return errorCode;
    }

    public void SetErrorCode(int value)
    {
        errorCode = value;
    }

    public ArchiveEntry GetMetadata()
    {
        return metadata;
    }

    public void SetMetadata(ArchiveEntry value)
    {
        metadata = value;
    }

    public bool IsFailed()
    {
        return failed;
    }

    public void MarkFailed(bool value)
    {
        // The flag is OR-ed in, so once it is set it stays set. Passing false never clears an
        // earlier failure.
        failed |= value;
    }

    public ErrorInfo2 GetSource()
    {
        return source;
    }

    public void SetSource(ErrorInfo2 value)
    {
        source = value;
    }

    public string GetPath()
    {
        return path;
    }

    public void SetPath(string value)
    {
        path = value;
    }

    public long GetOffset()
    {
        return offset;
    }

    public void SetOffset(long value)
    {
        offset = value;
    }

    public long GetLength()
    {
        return length;
    }

    public void SetLength(long value)
    {
        length = value;
    }
}

/// <summary>
/// Wraps one archive entry's metadata and path. Setters change only the in-memory metadata until
/// Commit sends it to the archive; SetPermissions is the only setter that commits at once.
/// </summary>
internal sealed class ArchiveEntry2
{
    private readonly Archive2 archive;

    private EntryMetadata item;

    private string path;

    private string name;

    internal ArchiveEntry2(Archive2 archive, string path, EntryMetadata metadata)
    {
        if (archive == null)
        {
            throw new CodedException(ResourceStrings.GetString(23506714));
        }
        if (metadata == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(23515311));
        }
        if (path == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(23515284));
        }
        this.archive = archive;
        SetItem(metadata);
        // The name is the text after the last '/', e.g. "a/b/c.txt" gives "c.txt". A path with no
        // '/' gives the whole path, and a path ending in '/' gives an empty name.
        SetName(path.Substring(path.LastIndexOf('/') + 1));
        SetPath(path);
    }

    public EntryMetadata GetItem()
    {
        return item;
    }

    private void SetItem(EntryMetadata value)
    {
        item = value;
    }

    public string GetPath()
    {
        return path;
    }

    private void SetPath(string value)
    {
        path = value;
    }

    public string GetName()
    {
        return name;
    }

    private void SetName(string value)
    {
        name = value;
    }

    public DateTime GetWriteTime()
    {
        return GetItem().GetModifiedTime();
    }

    public void SetWriteTime(DateTime value)
    {
        GetItem().SetModifiedTime(value);
    }

    public DateTime GetCreateTime()
    {
        return GetItem().GetAccessTime();
    }

    public void SetCreateTime(DateTime value)
    {
        GetItem().SetAccessTime(value);
    }

    public DateTime GetWriteTimeUtc()
    {
        return GetItem().GetModifiedTime().ToUniversalTime();
    }

    /// <summary>
    /// The metadata holds local time, so a UTC value is converted before it is stored. The getter
    /// converts it back.
    /// </summary>
    public void SetWriteTimeUtc(DateTime value)
    {
        GetItem().SetModifiedTime(value.ToLocalTime());
    }

    public DateTime GetCreateTimeUtc()
    {
        return GetItem().GetAccessTime().ToUniversalTime();
    }

    public void SetCreateTimeUtc(DateTime value)
    {
        GetItem().SetAccessTime(value.ToLocalTime());
    }

    public long GetSize()
    {
        return GetItem().GetSize();
    }

    public int GetMode()
    {
        return GetItem().GetUserId();
    }

    public void SetMode(int value)
    {
        GetItem().SetUserId(value);
    }

    public int GetOwner()
    {
        return GetItem().GetGroupId();
    }

    public void SetOwner(int value)
    {
        GetItem().SetGroupId(value);
    }

    public bool IsHidden()
    {
        return GetItem().IsSocket();
    }

    public bool IsReadOnly()
    {
        return GetItem().IsSymlink();
    }

    public bool IsArchived()
    {
        return GetItem().IsRegularFile();
    }

    public bool IsSystem()
    {
        return GetItem().IsBlockDevice();
    }

    public bool IsFolder()
    {
        return GetItem().IsDirectory();
    }

    public bool IsLink()
    {
        return GetItem().IsCharacterDevice();
    }

    public bool IsExecutable()
    {
        return GetItem().IsFifo();
    }

    public bool IsTemporary()
    {
        return GetItem().IsOwnerRead();
    }

    public void SetTemporary(bool value)
    {
        GetItem().SetOwnerRead(value);
    }

    public bool IsCompressed()
    {
        return GetItem().IsOwnerWrite();
    }

    public void SetCompressed(bool value)
    {
        GetItem().SetOwnerWrite(value);
    }

    public bool IsEncrypted()
    {
        return GetItem().IsOwnerExecute();
    }

    public void SetEncrypted(bool value)
    {
        GetItem().SetOwnerExecute(value);
    }

    public bool IsSparse()
    {
        return GetItem().IsGroupRead();
    }

    public void SetSparse(bool value)
    {
        GetItem().SetGroupRead(value);
    }

    public bool IsOffline()
    {
        return GetItem().IsGroupWrite();
    }

    public void SetOffline(bool value)
    {
        GetItem().SetGroupWrite(value);
    }

    public bool IsIndexed()
    {
        return GetItem().IsGroupExecute();
    }

    public void SetIndexed(bool value)
    {
        GetItem().SetGroupExecute(value);
    }

    public bool IsAppendOnly()
    {
        return GetItem().IsOtherRead();
    }

    public void SetAppendOnly(bool value)
    {
        GetItem().SetOtherRead(value);
    }

    public bool IsVirtual()
    {
        return GetItem().IsOtherWrite();
    }

    public void SetVirtual(bool value)
    {
        GetItem().SetOtherWrite(value);
    }

    public bool IsDirty()
    {
        return GetItem().IsOtherExecute();
    }

    public void SetDirty(bool value)
    {
        GetItem().SetOtherExecute(value);
    }

    public void SetPermissions(short mode)
    {
        GetItem().SetModeFromOctal(mode);
        Commit();
    }

    public void Delete()
    {
        // Directory or file is decided from the cached metadata, not by asking the archive again.
        if (IsFolder())
        {
            archive.RemoveDirectory(GetPath());
            return;
        }
        archive.RemoveFile(GetPath());
    }

    public void Rename(string newPath)
    {
        if (newPath == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(23515289));
        }
        // Name and path change only after the rename call returns. If it throws, this entry keeps
        // its old path.
        archive.RenameFile(GetPath(), newPath);
        // The stored path is the archive's full form of the new path, so it can differ from the
        // string passed in.
        string fullPath = archive.GetFullPath(newPath);
        SetName(fullPath.Substring(fullPath.LastIndexOf('/') + 1));
        SetPath(fullPath);
    }

    public void Commit()
    {
        archive.SetAttributes(GetPath(), GetItem());
    }

    public override string ToString()
    {
        return string.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(23515278), GetName(), GetSize(), GetMode(), GetOwner(), GetWriteTime(), GetCreateTime());
    }
}

[ToolboxBitmap(typeof(OpenGLControl), "SharpGL.png")]
internal class OpenGLControl : UserControl, ISupportInitialize
{
    private bool rendering = true;

    private readonly Timer timer = new Timer();

    private readonly OpenGL gl = new OpenGL();

    protected SharpGL.RenderContextType renderContextType;

    protected double frameTime;

    private bool showDrawTime;

    protected Stopwatch frameWatch = new Stopwatch();

    private int frameRate = 10;

    private SharpGL.Version.OpenGLVersion glVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;

    private RenderMode renderTrigger;

    private IContainer components;

    public OpenGLControl()
    {
        InitializeComponent();
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        UpdateTimer();
    }

    private void UpdateTimer()
    {
        // Negative rates are clamped to 0, and a rate of 0 stops the timer.
        if (frameRate < 0)
        {
            frameRate = 0;
        }
        if (frameRate == 0)
        {
            timer.Enabled = false;
            return;
        }
        // Interval in ms is 1000 / rate: 10 Hz gives 100 ms, 20 Hz gives 50 ms.
        timer.Interval = (int)(1000.0 / (double)FrameRate);
        if (!timer.Enabled)
        {
            timer.Enabled = true;
        }
    }

    /// <summary>
    /// Called from EndInit. The tick handler is attached here, so the timer does not repaint before
    /// a context exists.
    /// </summary>
    protected void InitializeGL()
    {
        object parameter = null;
        // A native-window context draws straight onto the window handle, so WinForms double
        // buffering is turned off and the handle is passed to Create.
        if (RenderContextType == SharpGL.RenderContextType.NativeWindow)
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
            parameter = Handle;
        }
        SharpGL.RenderContextType contextType = RenderContextType;
        // Create may change the context type through ref, so the value actually used is read back
        // into the property.
        gl.Create(glVersion, ref contextType, base.Width, base.Height, 32, parameter);
        RenderContextType = contextType;
        // The numbers are OpenGL enums: GL_SMOOTH shading, GL_DEPTH_TEST, GL_LEQUAL depth test,
        // and GL_NICEST for GL_PERSPECTIVE_CORRECTION_HINT.
        gl.ShadeModel(7425u);
        gl.ClearColor(0f, 0f, 0f, 0f);
        gl.ClearDepth(1.0);
        gl.Enable(2929u);
        gl.DepthFunc(515u);
        gl.Hint(3152u, 4354u);
        OnOpenGLInitialized();
        timer.Tick += delegate (object sender, EventArgs e)
        {
            if (RenderTrigger == RenderMode.OnDemand)
            {
                return;
            }
            if (rendering)
            {
                Invalidate();
            }
        };
    }

    public void Render()
    {
        using (Graphics graphics = CreateGraphics())
        {
            RenderTo(graphics);
        }
    }

    protected void RenderTo(Graphics graphics)
    {
        // The time covers the GL draw, the blit and the GDI pass. The overlay text therefore shows
        // the previous frame's time.
        frameWatch.Restart();
        GL.MakeCurrent();
        OnOpenGLDraw(new GraphicsCanvas(graphics));
        if (ShowDrawTime)
        {
            // The second value is frames per second from frame time, e.g. 20 ms gives 50.
            GL.DrawText(5, 5, 1f, 0f, 0f, ResourceStrings.GetString(23355258), 12f, string.Format(RenderContextType.ToString() + ResourceStrings.GetString(23512449), frameTime, 1000.0 / frameTime));
            GL.Flush();
        }
        // The HDC has to be released before the Graphics object is used again, which the GDI pass
        // below does.
        IntPtr hdc = graphics.GetHdc();
        GL.Blit(hdc);
        graphics.ReleaseHdc(hdc);
        // GDI drawing runs after the blit so that it lands on top of the GL image.
        if (GL.RenderContextProvider != null && GL.RenderContextProvider.GDIDrawingEnabled)
        {
            OnGdiDraw(new GraphicsCanvas(graphics));
        }
        frameWatch.Stop();
        frameTime = frameWatch.Elapsed.TotalMilliseconds;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        if (rendering)
        {
            RenderTo(e.Graphics);
        }
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        // With a native-window context the background erase is skipped so that it does not paint
        // over what GL has drawn.
        if (RenderContextType == SharpGL.RenderContextType.NativeWindow)
        {
            return;
        }
        base.OnPaintBackground(e);
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        // Before EndInit there is no context, so the resize is ignored. EndInit calls this again
        // once the context exists.
        if (GL.RenderContextProvider == null)
        {
            return;
        }
        GL.SetDimensions(base.Width, base.Height);
        gl.Viewport(0, 0, base.Width, base.Height);
        if (base.Width != -1 && base.Height != -1)
        {
            EventHandler eventHandler = Resized;
            if (eventHandler != null)
            {
                // When a Resized handler is attached it must set up the projection itself. The
                // default projection below is used only when there are no handlers.
                eventHandler(this, e);
            }
            else
            {
                // 5889 is GL_PROJECTION and 5888 is GL_MODELVIEW. The default view is a 45°
                // perspective with width/height aspect and depth range 0.1 to 100.
                gl.MatrixMode(5889u);
                gl.LoadIdentity();
                gl.Perspective(45.0, (double)((float)base.Width / (float)base.Height), 0.10000000149011612, 100.0);
                gl.MatrixMode(5888u);
                gl.LoadIdentity();
            }
        }
        if (rendering)
        {
            Invalidate();
        }
    }

    protected virtual void OnOpenGLInitialized()
    {
        EventHandler eventHandler = OpenGLInitialized;
        if (eventHandler != null)
        {
            eventHandler(this, null);
        }
    }

    protected virtual void OnOpenGLDraw(GraphicsCanvas canvas)
    {
        ObjectEventHandler handler = OpenGLDraw;
        if (handler != null)
        {
            handler(this, canvas);
        }
    }

    protected virtual void OnGdiDraw(GraphicsCanvas canvas)
    {
        ObjectEventHandler handler = GdiDraw;
        if (handler != null)
        {
            handler(this, canvas);
        }
    }

    void ISupportInitialize.BeginInit()
    {
    }

    void ISupportInitialize.EndInit()
    {
        InitializeGL();
        // A null EventArgs is passed, so Resized handlers can receive null here.
        OnSizeChanged(null);
    }

    [Category("SharpGL")]
    [Description("Called when OpenGL has been initialized occur.")]
    public event EventHandler OpenGLInitialized;

    [Category("SharpGL")]
    [Description("Called whenever OpenGL drawing can should occur.")]
    public event ObjectEventHandler OpenGLDraw;

    [Category("SharpGL")]
    [Description("Called at the point in the render cycle when GDI drawing can occur.")]
    public event ObjectEventHandler GdiDraw;

    [Category("SharpGL")]
    [Description("Called when the control is resized - you can use this to do custom viewport projections.")]
    public event EventHandler Resized;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public OpenGL GL
    {
        get
        {
            return gl;
        }
    }

    [Category("SharpGL")]
    [Description("Should the draw time be shown?")]
    public bool ShowDrawTime
    {
        get
        {
            return showDrawTime;
        }
        set
        {
            showDrawTime = value;
        }
    }

    [DefaultValue(20)]
    [Category("SharpGL")]
    [Description("The rate at which the control should be re-drawn, in Hertz.")]
    public int FrameRate
    {
        get
        {
            return frameRate;
        }
        set
        {
            frameRate = value;
            UpdateTimer();
        }
    }

    [Category("SharpGL")]
    [Description("The render context type.")]
    public SharpGL.RenderContextType RenderContextType
    {
        get
        {
            return renderContextType;
        }
        set
        {
            renderContextType = value;
        }
    }

    [Category("SharpGL")]
    [Description("The desired OpenGL version for the control.")]
    public SharpGL.Version.OpenGLVersion GLVersion
    {
        get
        {
            return glVersion;
        }
        set
        {
            glVersion = value;
        }
    }

    [Description("The render trigger - determines when rendering will occur.")]
    [Category("SharpGL")]
    public RenderMode RenderTrigger
    {
        get
        {
            return renderTrigger;
        }
        set
        {
            renderTrigger = value;
        }
    }

    public bool IsRendering()
    {
        return rendering;
    }

    public void SetRendering(bool value)
    {
        rendering = value;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        SuspendLayout();
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.Name = ResourceStrings.GetString(23512403);
        ResumeLayout(false);
    }
}

[Serializable]
[Guid("ebc25cf6-9120-4283-b972-0e5520d0000A")]
internal sealed class ProcessingException : DataFormatException
{
    public ProcessingException()
    {
    }

    public ProcessingException(string message)
        : base(message)
    {
    }

    public ProcessingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    /// <summary>
    /// The private serialization constructor lets the sealed exception be deserialized.
    /// </summary>
    private ProcessingException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}

/// <summary>
/// Table-driven CRC-32 using the reflected polynomial, with initial value 0xFFFFFFFF and final
/// inversion.
/// </summary>
internal sealed class Crc322
{
    private uint[] table;

    public Crc322()
    {
        // 3988292384 is 0xEDB88320, the bit-reversed form of the CRC-32 polynomial.
        uint polynomial = 3988292384u;
        table = new uint[256];
        for (uint i = 0u; i < table.Length; i++)
        {
            uint crc = i;
            for (int bit = 8; bit > 0; bit--)
            {
                if ((crc & 1) == 1)
                {
                    crc = (crc >> 1) ^ polynomial;
                }
                else
                {
                    crc >>= 1;
                }
            }
            table[i] = crc;
        }
    }

    public uint Compute(byte[] data)
    {
        // Empty input returns ~0xFFFFFFFF = 0. Null input throws.
        uint crc = uint.MaxValue;
        for (int i = 0; i < data.Length; i++)
        {
            byte index = (byte)((crc & 0xFFu) ^ data[i]);
            crc = (crc >> 8) ^ table[index];
        }
        return ~crc;
    }

    public byte[] ComputeBytes(byte[] data)
    {
        // The byte order follows BitConverter, which is the machine's order (little-endian on
        // x86/x64).
        return BitConverter.GetBytes(Compute(data));
    }
}

internal sealed class EntryEventArgs : EventArgs
{
    private string entryName;

    private long offset;

    private long length;

    public EntryEventArgs(string entryName, long offset, long length)
    {
        SetEntryName(entryName);
        SetOffset(offset);
        SetLength(length);
    }

    public string GetEntryName()
    {
        return entryName;
    }

    private void SetEntryName(string value)
    {
        entryName = value;
    }

    public long GetOffset()
    {
        return offset;
    }

    private void SetOffset(long value)
    {
        offset = value;
    }

    public long GetLength()
    {
        return length;
    }

    private void SetLength(long value)
    {
        length = value;
    }
}

/// <summary>
/// Calibration curve of 6101 points, indexed 0..6100. -1E+10 marks a point with no value.
/// </summary>
public sealed class CurveData
{
    private bool hasSecondary;

    private bool loaded;

    private string sourceName = string.Empty;

    public float[] Primary;

    public float[] Secondary;

    public CurveData()
    {
        Primary = new float[6101];
        Secondary = new float[6101];
        hasSecondary = false;
        Clear();
    }

    public bool HasSecondary()
    {
        return hasSecondary;
    }

    public bool IsLoaded()
    {
        return loaded;
    }

    public string GetSourceName()
    {
        return sourceName;
    }

    internal float GetPrimary(int index)
    {
        // Missing or out-of-range points read as 0.
        if (index < 6101 && Primary != null && Primary.Length > index && Primary[index] != -1E+10f)
        {
            return Primary[index];
        }
        return 0f;
    }

    public float GetSecondary(int index)
    {
        if (index < 6101 && Secondary != null && Secondary.Length > index && Secondary[index] != -1E+10f)
        {
            return Secondary[index];
        }
        // The fallback value is -10, the same value FillSecondaryEnds writes.
        return -10f;
    }

    private string GetHeader()
    {
        return ResourceStrings.GetString(23427240);
    }

    private void Clear()
    {
        sourceName = string.Empty;
        hasSecondary = false;
        loaded = false;
        for (int i = 0; i < Primary.Length; i++)
        {
            Primary[i] = -1E+10f;
            Secondary[i] = -1E+10f;
        }
    }

    /// <summary>
    /// Leading missing points become 0. A gap between two known points is filled linearly, e.g. 2
    /// at index 10 and 5 at index 13 give 3 and 4 at indexes 11 and 12. Missing points after the
    /// last known point keep that last value.
    /// </summary>
    private void Interpolate(ref float[] values)
    {
        int index = 0;
        float startValue = -1E+10f;
        int endIndex = 0;
        float endValue = -1E+10f;
        int startIndex = -1;
        endIndex = -1;
        for (index = 0; index < values.Length; index++)
        {
            float value = values[index];
            if (startValue == -1E+10f)
            {
                if (value != -1E+10f)
                {
                    startValue = value;
                    startIndex = index;
                }
                else
                {
                    values[index] = 0f;
                }
            }
            else if (endValue == -1E+10f)
            {
                if (value != -1E+10f)
                {
                    endValue = value;
                    endIndex = index;
                    if (endIndex - startIndex > 1)
                    {
                        float step = (endValue - startValue) / (float)(endIndex - startIndex);
                        int count = 1;
                        for (int i = startIndex + 1; i < endIndex; i++)
                        {
                            values[i] = startValue + (float)count * step;
                            count++;
                        }
                    }
                    startValue = endValue;
                    startIndex = endIndex;
                    endValue = -1E+10f;
                    endIndex = 0;
                }
                else
                {
                    // This provisional value is overwritten if a later known point closes the gap.
                    values[index] = startValue;
                }
            }
        }
    }

    private void InterpolatePrimary()
    {
        // Only Primary is interpolated. Secondary gets only its two end points filled.
        Interpolate(ref Primary);
    }

    private void FillSecondaryEnds()
    {
        if (Secondary[0] == -1E+10f)
        {
            Secondary[0] = -10f;
        }
        if (Secondary[6100] == -1E+10f)
        {
            Secondary[6100] = -10f;
        }
    }

    /// <summary>
    /// Returns false on a wrong header, a line with fewer than two fields, a rejected token or any
    /// exception. Only a successful load sets loaded and the source name.
    /// </summary>
    public bool Load(string fileName)
    {
        string line;
        bool result = true;
        try
        {
            using (StreamReader streamReader = new StreamReader(fileName))
            {
                // The header is checked before Clear, so a file that is not a curve file leaves
                // the previous curve in place. An empty file makes ReadLine return null, which is
                // caught and reported as false.
                if (streamReader.ReadLine().TrimStart(' ') != GetHeader())
                {
                    return false;
                }
                Clear();
                do
                {
                    line = streamReader.ReadLine().TrimStart(' ');
                    line = line.TrimEnd(' ');
                    line = line.Replace('\t', ' ');
                    // Replaced in a loop until no match is left, so runs of any length collapse
                    // before Split.
                    while (line.Contains(ResourceStrings.GetString(23455452)))
                    {
                        line = line.Replace(ResourceStrings.GetString(23455452), ResourceStrings.GetString(23366184));
                    }
                    if (!line.StartsWith(ResourceStrings.GetString(23378943)))
                    {
                        if (line.Contains(ResourceStrings.GetString(23381728)))
                        {
                            return false;
                        }
                        string[] parts = line.Split(' ');
                        if (parts.Length >= 2)
                        {
                            // An index that does not parse, or that is above 6100 or negative,
                            // throws and is reported as false.
                            int index = Convert.ToInt16(parts[0]);
                            // The invariant culture keeps '.' as the decimal separator whatever
                            // the user's locale is.
                            Primary[index] = (float)double.Parse(parts[1], CultureInfo.InvariantCulture);
                            if (parts.Length >= 3)
                            {
                                Secondary[index] = (float)double.Parse(parts[2], CultureInfo.InvariantCulture);
                                // A single line with a third column is enough to mark the whole
                                // curve as having Secondary data.
                                hasSecondary = true;
                            }
                        }
                        else
                        {
                            result = false;
                        }
                    }
                }
                while (result && !streamReader.EndOfStream);
                if (result)
                {
                    string[] pathParts = fileName.Split('\\');
                    if (pathParts.Length != 0)
                    {
                        // The source name is the file name after the last backslash, upper-cased,
                        // with one resource string removed.
                        sourceName = pathParts[pathParts.Length - 1].ToUpper().Replace(ResourceStrings.GetString(23412482), string.Empty);
                    }
                    loaded = true;
                    // Interpolation runs only after every line has been read, because gaps can be
                    // closed by later lines.
                    InterpolatePrimary();
                    FillSecondaryEnds();
                }
                else
                {
                    Clear();
                }
            }
        }
        catch
        {
            result = false;
        }
        return result;
    }
}

/// <summary>
/// ZedGraph curve item drawn as open/high/low/close bars. Y is used as high and Z as low.
/// </summary>
[Serializable]
public sealed class OhlcItem : OHLCBarItem, ICloneable, ISerializable
{
    [CLSCompliant(false)]
    protected OHLCBar ohlcBar;

    public OhlcItem(string label)
        : base(label)
    {
        ohlcBar = new OHLCBar();
    }

    public OhlcItem(string label, PointList points, Color color)
        : base(label, points, color)
    {
        ohlcBar = new OHLCBar(color);
    }

    public OhlcItem(OhlcItem source)
        : base(source)
    {
        // The bar is cloned so that a copy can be styled without changing the source.
        ohlcBar = source.ohlcBar.Clone();
    }

    private OhlcItem(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // The stored schema number is read and not used. Values are fetched by name, so their
        // order does not matter.
        info.GetInt32(ResourceStrings.GetString(23525902));
        ohlcBar = (OHLCBar)info.GetValue(ResourceStrings.GetString(23524464), typeof(OHLCBar));
    }

    public OHLCBar GetBar()
    {
        return ohlcBar;
    }

    internal bool IsXBased(RenderContext pane)
    {
        return pane.BarSettings.Base == BarBase.X;
    }

    internal bool IsValidFor(RenderContext pane)
    {
        return true;
    }

    object ICloneable.Clone()
    {
        return Copy();
    }

    public OhlcItem Copy()
    {
        return new OhlcItem(this);
    }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        // Schema number 10, which the deserializing constructor reads and discards.
        info.AddValue(ResourceStrings.GetString(23525902), 10);
        info.AddValue(ResourceStrings.GetString(23524464), ohlcBar);
    }

    public override void Draw(Graphics graphics, RenderContext pane, int pos, float scaleFactor)
    {
        if (IsVisible)
        {
            ohlcBar.Draw(graphics, pane, this, BaseAxis(pane), ValueAxis(pane), scaleFactor);
        }
    }

    public override void DrawLegendKey(Graphics graphics, RenderContext pane, RectangleF rect, float scaleFactor)
    {
        float pixBase;
        float pixHigh;
        float pixLow;
        float pixOpen;
        float pixClose;
        // For an X base, high is at the top and low at the bottom, with open and close a quarter
        // in. For a height of 40, open is 10 below the top and close is 10 above the bottom. For a
        // Y base the same layout runs right to left.
        if (pane.BarSettings.Base == BarBase.X)
        {
            pixBase = rect.Left + rect.Width / 2f;
            pixHigh = rect.Top;
            pixLow = rect.Bottom;
            pixOpen = pixHigh + rect.Height / 4f;
            pixClose = pixLow - rect.Height / 4f;
        }
        else
        {
            pixBase = rect.Top + rect.Height / 2f;
            pixHigh = rect.Right;
            pixLow = rect.Left;
            pixOpen = pixHigh - rect.Width / 4f;
            pixClose = pixLow + rect.Width / 4f;
        }
        float halfSize = 2f * scaleFactor;
        using (Pen pen = new Pen(ohlcBar.Color, ohlcBar.Width))
        {
            ohlcBar.Draw(graphics, pane, pane.BarSettings.Base == BarBase.X, pixBase, pixHigh, pixLow, pixOpen, pixClose, halfSize, pen);
        }
    }

    public override bool GetCoords(RenderContext pane, int index, out string coords)
    {
        coords = string.Empty;
        if (index < 0 || index >= Points.Count)
        {
            return false;
        }
        AxisBase valueAxis = ValueAxis(pane);
        AxisBase baseAxis = BaseAxis(pane);
        float halfSize = ohlcBar.Size * pane.CalcScaleFactor();
        PointPair point = Points[index];
        double x = point.X;
        double y = point.Y;
        double z = point.Z;
        if (point.IsInvalid)
        {
            return false;
        }
        // Values of zero or below have no position on a log axis, so no tooltip area is given for
        // them.
        if (x <= 0.0 && baseAxis.Scale.IsLog)
        {
            return false;
        }
        if ((y <= 0.0 || z <= 0.0) && valueAxis.Scale.IsLog)
        {
            return false;
        }
        float pixBase = baseAxis.Scale.Transform(IsOverrideOrdinal, index, x);
        float pixHigh = valueAxis.Scale.Transform(IsOverrideOrdinal, index, y);
        float pixLow = valueAxis.Scale.Transform(IsOverrideOrdinal, index, z);
        // The hit area is halfSize to each side of the base pixel.
        float left = pixBase - halfSize;
        if (baseAxis is XAxis || baseAxis is X2Axis)
        {
            coords = string.Format(ResourceStrings.GetString(23526374), left, pixLow, left + halfSize * 2f, pixHigh);
        }
        else
        {
            // A base axis that is not an X axis is vertical, so the two coordinate pairs are
            // swapped.
            coords = string.Format(ResourceStrings.GetString(23526374), pixLow, left, pixHigh, left + halfSize * 2f);
        }
        return true;
    }
}

/// <summary>
/// FSetStat packet: a length-prefixed payload followed by the raw metadata bytes.
/// </summary>
internal sealed class SetStatPacket : DispatchableMessage
{
    private byte[] metadataBytes;

    private byte[] payload;

    private EntryMetadata metadata;

    public SetStatPacket(uint version, uint requestId, byte[] payload, EntryMetadata metadata, Action<ConnectionInfo> callback) : base(version, requestId, callback)
    {
        SetPayload(payload);
        SetMetadata(metadata);
    }

    public override PacketKind GetKind()
    {
        return PacketKind.FSetStat;
    }

    public byte[] GetPayload()
    {
        return payload;
    }

    private void SetPayload(byte[] value)
    {
        payload = value;
    }

    private EntryMetadata GetMetadata()
    {
        return metadata;
    }

    private void SetMetadata(EntryMetadata value)
    {
        metadata = value;
    }

    private byte[] GetMetadataBytes()
    {
        // The bytes are built once and cached, so the capacity estimate and the write use the same
        // array.
        if (metadataBytes == null)
        {
            metadataBytes = GetMetadata().ToBytes();
        }
        return metadataBytes;
    }

    protected override int GetInitialCapacity()
    {
        return base.GetInitialCapacity() + 4 + GetPayload().Length + GetMetadataBytes().Length;
    }

    protected override void ReadFields()
    {
        base.ReadFields();
        // The read order must match WriteFields: the payload first, then the metadata.
        SetPayload(ReadBuffer());
        SetMetadata(ReadItem());
    }

    protected override void WriteFields()
    {
        base.WriteFields();
        WriteBlob(GetPayload());
        // The metadata is written without a length prefix. ReadItem has to find its end from the
        // metadata format itself.
        Write(GetMetadataBytes());
    }
}
