using SharpGL.SceneGraph.Cameras;

/// <summary>
/// Prepares the scene of a new scene control: the OpenGL state, a perspective camera, and the
/// reference grid under the root node.
/// </summary>
internal static class SceneSetup
{
	public static void ConfigureScene(SceneView scene)
	{
		GlStateSetup.ConfigureGl(scene.GetGLContext());
		scene.CurrentCamera = new PerspectiveCamera();
		scene.RootNode.GetChildren().Add(new GridLayer());
	}
}
