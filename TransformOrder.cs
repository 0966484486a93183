/// <summary>
/// The order in which a Transformation applies its parts: TR translates, then rotates and scales;
/// RT rotates, then translates and scales.
/// </summary>
internal enum TransformOrder
{
    TR,
    RT
}
