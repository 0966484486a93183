// STAND-IN for the scene graph part of the SharpGL library (see OpenGL.cs): only the types and
// members ObvaNiaClient uses. Nothing here draws.
using System.Drawing;
using SharpGL.SceneGraph.Transformations;

namespace SharpGL.SceneGraph
{
	/// <summary>
	/// A point in 3D.
	/// </summary>
	public class Vertex
	{
		public Vertex()
		{
		}

		public Vertex(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public float X { get; set; }
		public float Y { get; set; }
		public float Z { get; set; }

		public static Vertex operator +(Vertex lhs, Vertex rhs)
		{
			return new Vertex(lhs.X + rhs.X, lhs.Y + rhs.Y, lhs.Z + rhs.Z);
		}

		public static implicit operator float[](Vertex rhs)
		{
			return new[] { rhs.X, rhs.Y, rhs.Z };
		}
	}

	/// <summary>
	/// An RGBA colour with components from 0 to 1.
	/// </summary>
	public class GLColor
	{
		public GLColor()
		{
		}

		public GLColor(float r, float g, float b, float a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}

		public float R { get; set; }
		public float G { get; set; }
		public float B { get; set; }
		public float A { get; set; }

		public static implicit operator float[](GLColor rhs)
		{
			return new[] { rhs.R, rhs.G, rhs.B, rhs.A };
		}

		public static implicit operator Color(GLColor rhs)
		{
			return Color.FromArgb((int)(rhs.A * 255), (int)(rhs.R * 255), (int)(rhs.G * 255), (int)(rhs.B * 255));
		}

		public static implicit operator GLColor(Color rhs)
		{
			return new GLColor(rhs.R / 255f, rhs.G / 255f, rhs.B / 255f, rhs.A / 255f);
		}
	}
}

namespace SharpGL.SceneGraph.Transformations
{
	public class LinearTransformation
	{
		public float TranslateX { get; set; }
		public float TranslateY { get; set; }
		public float TranslateZ { get; set; }
	}
}

namespace SharpGL.SceneGraph.Assets
{
	public class Material
	{
		public void Push(OpenGL gl)
		{
		}

		public void Pop(OpenGL gl)
		{
		}
	}
}

namespace SharpGL.SceneGraph.Cameras
{
	public abstract class Camera
	{
		public float AspectRatio { get; set; } = 1f;

		/// <summary>
		/// Replaces the projection matrix with this camera's, then selects the modelview matrix.
		/// </summary>
		public void Project(OpenGL gl)
		{
			gl.MatrixMode(OpenGL.GL_PROJECTION);
			gl.LoadIdentity();
			TransformProjectionMatrix(gl);
			gl.MatrixMode(OpenGL.GL_MODELVIEW);
		}

		public abstract void TransformProjectionMatrix(OpenGL gl);
	}

	public class PerspectiveCamera : Camera
	{
		public double FieldOfView { get; set; } = 60.0;
		public double Near { get; set; } = 0.5;
		public double Far { get; set; } = 40.0;

		public override void TransformProjectionMatrix(OpenGL gl)
		{
			gl.Perspective(FieldOfView, AspectRatio, Near, Far);
		}
	}

	// The tree names the cameras below only in XmlInclude attributes; here they project as
	// PerspectiveCamera does.
	public class OrthographicCamera : PerspectiveCamera
	{
	}

	public class FrustumCamera : PerspectiveCamera
	{
	}

	public class LookAtCamera : PerspectiveCamera
	{
	}

	public class ArcBallCamera : PerspectiveCamera
	{
	}
}

namespace SharpGL.SceneGraph.Quadrics
{
	public class Sphere
	{
		public LinearTransformation Transformation { get; set; } = new LinearTransformation();

		public void Render(OpenGL gl, DrawPhase phase)
		{
		}
	}

	// Cylinder and Disk are only offered as types by the tree's collection editor.
	public class Cylinder
	{
	}

	public class Disk
	{
	}
}
