using System.Reflection.Emit;
using System.Security.AccessControl;
using SharpGL;

/// <summary>
/// Colours every fragment with one colour taken from the red, green and blue uniforms. Alpha is
/// fixed at 1.0, so the colour is always opaque.
/// </summary>
sealed class FragmentShaderStage
    : ShaderObject
{
    public FragmentShaderStage()
    {
        // 8. Define the source code of the shader.
        SetLabel(@"
            
    uniform float  red;     
    uniform float  green;  
    uniform float  blue;   
 
    void main()
    {  
        vec4 col;                             
        col = vec4(red,green,blue,1.0);                             
        gl_FragColor = col;
    }
");

    }

    /// <summary>
    /// Creates the shader object.
    /// </summary>
    /// <param name="gl">The gl.</param>
    public override void Initialize(OpenGL gl)
    {
        // 10. Create the shader.
        ShaderId = gl.CreateShader(OpenGL.GL_FRAGMENT_SHADER);
        Context = gl;
    }
}
