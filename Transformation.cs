/*
 * Holds a translation, three rotation angles, a scale and an order value. ApplyTransform
 * multiplies translation, rotation and scale onto the current OpenGL matrix in the sequence that
 * Order selects. GetValue returns an independent copy, and ToVertex exposes the translation as a
 * Vertex. The public properties read and write the same fields and carry designer and XML
 * serialization attributes.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using SharpGL;
using SharpGL.SceneGraph;

/// <summary>
/// Represents a transformation method.
/// </summary>
[TypeConverter(typeof(ExpandableObjectConverter))]
internal sealed class Transformation : SceneObject, IValueProvider<Transformation>
{
    private float _x;
    private float _y;
    private float _z;
    private float _rotationX;
    private float _rotationY;
    private float _rotationZ;
    /// <summary>
    /// Scale defaults to 1 and the other values to 0, so a new instance leaves the geometry
    /// unchanged.
    /// </summary>
    private float _scaleX = 1.0f;
    private float _scaleY = 1.0f;
    private float _scaleZ = 1.0f;
    private TransformOrder _vertexTransformationType;

    public Transformation()
    {
    }

    //! Transform the scene.
    public override void ApplyTransform(OpenGL gl)
    {
        // Only TR and RT are handled; any other order value falls through and multiplies nothing
        // onto the matrix.
        switch (_vertexTransformationType)
        {
            case TransformOrder.TR:
                // OpenGL applies the last multiplied matrix to vertices first, so TR scales, then
                // rotates about the origin, then translates.
                gl.Translate(_x, _y, _z);
                gl.Rotate(_rotationX, _rotationY, _rotationZ);
                gl.Scale(_scaleX, _scaleY, _scaleZ);
                break;
            case TransformOrder.RT:
                // Here the translation is applied before the rotation, so the rotation also swings
                // the translated position about the origin.
                gl.Rotate(_rotationX, _rotationY, _rotationZ);
                gl.Translate(_x, _y, _z);
                gl.Scale(_scaleX, _scaleY, _scaleZ);
                break;
        }
    }

    //! Create a copy of this object.
    public Transformation GetValue()
    {
        // Copies every field, the order included, into a new instance, so later edits to either
        // object do not affect the other.
        Transformation copy = new Transformation();
        copy._x = _x;
        copy._y = _y;
        copy._z = _z;
        copy._rotationX = _rotationX;
        copy._rotationY = _rotationY;
        copy._rotationZ = _rotationZ;
        copy._scaleX = _scaleX;
        copy._scaleY = _scaleY;
        copy._scaleZ = _scaleZ;
        copy._vertexTransformationType = _vertexTransformationType;
        return copy;
    }

    public Vertex ToVertex()
    {
        // Only the translation is used; rotation and scale are dropped.
        return new Vertex(_x, _y, _z);
    }

    [Category("Transformation")]
    [Description("The X Component of the Translation")]
    [XmlAttribute()]
    public float TranslateX
    {
        get { return _x; }
        set { _x = value; }
    }

    /// <summary>
    /// Unlike the other components, it has no XmlAttribute, so XmlSerializer writes it as a child
    /// element instead of an attribute.
    /// </summary>
    [Category("Transformation")]
    [Description("The Y Component of the Translation")]
    public float TranslateY
    {
        get { return _y; }
        set { _y = value; }
    }

    [Category("Transformation")]
    [Description("The Z Component of the Translation")]
    [XmlAttribute()]
    public float TranslateZ
    {
        get { return _z; }
        set { _z = value; }
    }

    [Category("Transformation")]
    [Description("Rotation around the X axis (in degrees)")]
    [XmlAttribute()]
    public float RotateX
    {
        get { return _rotationX; }
        set { _rotationX = value; }
    }

    [Category("Transformation")]
    [Description("Rotation around the Y axis (in degrees)")]
    [XmlAttribute()]
    public float RotateY
    {
        get { return _rotationY; }
        set { _rotationY = value; }
    }

    [Category("Transformation")]
    [Description("Rotation around the Z axis (in degrees)")]
    [XmlAttribute()]
    public float RotateZ
    {
        get { return _rotationZ; }
        set { _rotationZ = value; }
    }

    [Category("Transformation")]
    [Description("X Component of the Scaling")]
    [XmlAttribute()]
    public float ScaleX
    {
        get { return _scaleX; }
        set { _scaleX = value; }
    }

    [Category("Transformation")]
    [Description("Y Component of the Scaling")]
    [XmlAttribute()]
    public float ScaleY
    {
        get { return _scaleY; }
        set { _scaleY = value; }
    }

    [Category("Transformation")]
    [Description("Z Component of the Scaling")]
    [XmlAttribute()]
    public float ScaleZ
    {
        get { return _scaleZ; }
        set { _scaleZ = value; }
    }

    [XmlAttribute()]
    public TransformOrder Order
    {
        get { return _vertexTransformationType; }
        set { _vertexTransformationType = value; }
    }
}
