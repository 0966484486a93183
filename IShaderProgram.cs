/// <summary>
/// Marks an object that works through an OpenGL context of its own (the scene, a shader). Nothing
/// reads it through this interface.
/// </summary>
internal interface IShaderProgram
{
}
