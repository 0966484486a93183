/*
 * Wraps one OpenGL shader object. ShaderId and Context can only be set by derived classes, and
 * SetSource, LoadSource and Compile all call through Context, so both must be set first.
 * CompileStatus, InfoLog and Source return null instead of querying OpenGL while the id is zero or
 * the context is null, which is also the state after Delete. Delete uses the OpenGL instance
 * passed in rather than Context, then clears both fields. The scene hooks are empty, so the object
 * draws nothing itself.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using SharpGL;

/// <summary>
/// Base class for an OpenGL shader object.
/// </summary>
internal abstract class ShaderObject : ViewItem, IShaderProgram {
    /// <summary>
    /// OpenGL query names for glGetShader: compile status, info log length and source length.
    /// </summary>
    private const uint CompileStatusParameter = 0x8B81;
    private const uint InfoLogLengthParameter = 0x8B84;
    private const uint SourceLengthParameter = 0x8B88;

    private uint shaderId;
    private OpenGL context;

    protected ShaderObject() {
    }

    public abstract void Initialize(OpenGL gl);

    public override void EndScene(OpenGL gl, SceneElement renderContext) {
    }

    public override void DrawScene(OpenGL gl, SceneElement renderContext) {
    }

    /// <summary>
    /// The id is reset to zero and the context to null, so later property reads return null rather
    /// than touching a deleted shader.
    /// </summary>
    public void Delete(OpenGL gl) {
        gl.DeleteShader(ShaderId);
        ShaderId = 0;
        Context = null;
    }

    public void SetSource(string source) {
        Context.ShaderSource(ShaderId, source);
    }

    /// <summary>
    /// The whole file is read as text and passed to SetSource. FileMode.Open throws if the file
    /// does not exist.
    /// </summary>
    public void LoadSource(string path) {
        using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read)) {
            StreamReader reader = new StreamReader(stream);
            SetSource(reader.ReadToEnd());
            reader.Close();
        }
    }

    public void Compile() {
        Context.CompileShader(ShaderId);
    }

    [Category("Shader")]
    [Description("The internal shader object.")]
    [XmlIgnore]
    [Browsable(false)]
    public uint ShaderId {
        get {
            return shaderId;
        }
        protected set {
            shaderId = value;
        }
    }

    [Category("Shader")]
    [Description("The current context.")]
    [XmlIgnore]
    [Browsable(false)]
    public OpenGL Context {
        get {
            return context;
        }
        protected set {
            context = value;
        }
    }

    [Category("Shader")]
    [Description("The compile status.")]
    public bool? CompileStatus {
        get {
            // Zero or no context means there is nothing to query yet, so null marks "unknown"
            // rather than "failed".
            if (ShaderId == 0 || Context == null) {
                return null;
            }
            int[] parameters = new int[1];
            Context.GetShader(ShaderId, CompileStatusParameter, parameters);
            // OpenGL reports a successful compile as 1 and a failure as 0.
            return parameters[0] == 1;
        }
    }

    [Category("Shader")]
    [Description("The info log.")]
    public string InfoLog {
        get {
            if (ShaderId == 0 || Context == null) {
                return null;
            }
            int[] parameters = new int[1];
            Context.GetShader(ShaderId, InfoLogLengthParameter, parameters);
            StringBuilder builder = new StringBuilder(1000);
            // The log is read into a builder of capacity 1000, so at most that much of the log is
            // returned.
            Context.GetShaderInfoLog(ShaderId, builder.Capacity, IntPtr.Zero, builder);
            return builder.ToString();
        }
    }

    [Category("Shader")]
    [Description("Source code.")]
    public string Source {
        get {
            if (ShaderId == 0 || Context == null) {
                return null;
            }
            int[] parameters = new int[1];
            Context.GetShader(ShaderId, SourceLengthParameter, parameters);
            // The capacity is at least 1, so a shader with no source still gets a valid buffer.
            StringBuilder builder = new StringBuilder(Math.Max(parameters[0], 1));
            // Source is read into a builder sized to the reported source length.
            Context.GetShaderSource(ShaderId, builder.Capacity, IntPtr.Zero, builder);
            return builder.ToString();
        }
    }
}
