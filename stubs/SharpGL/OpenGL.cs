// STAND-IN for the SharpGL library, which is not served by the package registry and needs a native
// OpenGL driver that this machine does not have. It builds SharpGL.dll with only the types and
// members that ObvaNiaClient uses. It makes no native calls, never throws and draws nothing:
// Create always succeeds and gives a render context provider, and the viewport and the
// projection, modelview and texture matrix stacks are kept (as the fixed-function pipeline would),
// so that GetInteger, GetDouble and Project read back real numbers. Every other call is accepted
// and does nothing.
using System;
using System.Collections.Generic;
using System.Text;
using SharpGL.Enumerations;
using SharpGL.RenderContextProviders;

namespace SharpGL
{
	/// <summary>
	/// The OpenGL wrapper: one instance per rendering context.
	/// </summary>
	public class OpenGL
	{
		public const uint GL_CURRENT_BIT = 0x00000001;
		public const uint GL_LINE_BIT = 0x00000004;
		public const uint GL_DEPTH_BUFFER_BIT = 0x00000100;
		public const uint GL_STENCIL_BUFFER_BIT = 0x00000400;
		public const uint GL_ENABLE_BIT = 0x00002000;
		public const uint GL_COLOR_BUFFER_BIT = 0x00004000;
		public const uint GL_LINES = 0x0001;
		public const uint GL_TRIANGLES = 0x0004;
		public const uint GL_SRC_ALPHA = 0x0302;
		public const uint GL_ONE_MINUS_SRC_ALPHA = 0x0303;
		public const uint GL_FRONT = 0x0404;
		public const uint GL_LINE_SMOOTH = 0x0B20;
		public const uint GL_LIGHTING = 0x0B50;
		public const uint GL_LIGHT_MODEL_TWO_SIDE = 0x0B52;
		public const uint GL_DEPTH_TEST = 0x0B71;
		public const uint GL_NORMALIZE = 0x0BA1;
		public const uint GL_VIEWPORT = 0x0BA2;
		public const uint GL_MODELVIEW_MATRIX = 0x0BA6;
		public const uint GL_PROJECTION_MATRIX = 0x0BA7;
		public const uint GL_TEXTURE_MATRIX = 0x0BA8;
		public const uint GL_BLEND = 0x0BE2;
		public const uint GL_TEXTURE_2D = 0x0DE1;
		public const uint GL_DIFFUSE = 0x1201;
		public const uint GL_SPECULAR = 0x1202;
		public const uint GL_POSITION = 0x1203;
		public const uint GL_COMPILE = 0x1300;
		public const uint GL_COMPILE_AND_EXECUTE = 0x1301;
		public const uint GL_AMBIENT_AND_DIFFUSE = 0x1602;
		public const uint GL_MODELVIEW = 0x1700;
		public const uint GL_PROJECTION = 0x1701;
		public const uint GL_TEXTURE = 0x1702;
		public const uint GL_RENDER = 0x1C00;
		public const uint GL_SELECT = 0x1C02;
		public const uint GL_SMOOTH = 0x1D01;
		public const uint GL_LIGHT0 = 0x4000;
		public const uint GL_FRAGMENT_SHADER = 0x8B30;

		private readonly List<double[]> modelView = new List<double[]> { Identity() };
		private readonly List<double[]> projection = new List<double[]> { Identity() };
		private readonly List<double[]> texture = new List<double[]> { Identity() };
		private List<double[]> current;
		private readonly int[] viewport = new int[4];
		private uint nextName = 1;

		public OpenGL()
		{
			current = modelView;
		}

		/// <summary>
		/// Null until Create has run.
		/// </summary>
		public RenderContextProvider RenderContextProvider { get; private set; }

		/// <summary>
		/// Always succeeds. The context type is kept, and the viewport starts at the given size, as
		/// it does when a real context is first made current.
		/// </summary>
		public bool Create(SharpGL.Version.OpenGLVersion openGLVersion, ref RenderContextType renderContextType, int width, int height, int bitDepth, object parameter)
		{
			RenderContextProvider = new RenderContextProvider();
			SetDimensions(width, height);
			Viewport(0, 0, width, height);
			return true;
		}

		public void SetDimensions(int width, int height)
		{
			if (RenderContextProvider != null)
			{
				RenderContextProvider.Width = width;
				RenderContextProvider.Height = height;
			}
		}

		public void MakeCurrent() { }
		public void Blit(IntPtr hdc) { }
		public void Flush() { }
		public void DrawText(int x, int y, float r, float g, float b, string faceName, float fontSize, string text) { }

		public void Enable(uint cap) { }
		public void Disable(uint cap) { }
		public void ShadeModel(uint mode) { }
		public void LightModel(uint pname, float param) { }
		public void LightModel(LightModelParameter pname, float[] parameters) { }
		public void Light(uint light, uint pname, float[] parameters) { }
		public void Material(uint face, uint pname, float[] parameters) { }
		public void Hint(uint target, uint mode) { }
		public void Hint(HintTarget target, HintMode mode) { }
		public void BlendFunc(uint sfactor, uint dfactor) { }
		public void BlendFunc(BlendingSourceFactor sfactor, BlendingDestinationFactor dfactor) { }
		public void ClearColor(float red, float green, float blue, float alpha) { }
		public void ClearDepth(double depth) { }
		public void DepthFunc(uint func) { }
		public void Clear(uint mask) { }
		public void PushAttrib(uint mask) { }
		public void PopAttrib() { }
		public void LineWidth(float width) { }
		public void PolygonMode(uint face, uint mode) { }
		public void Begin(uint mode) { }
		public void End() { }
		public void Vertex(float x, float y, float z) { }
		public void Vertex(double x, double y, double z) { }
		public void Vertex(float[] v) { }
		public void Color(float red, float green, float blue) { }
		public void Color(float red, float green, float blue, float alpha) { }
		public void VertexPointer(int size, uint type, int stride, IntPtr pointer) { }

		public void SelectBuffer(int size, uint[] buffer) { }
		public void InitNames() { }
		public void PushName(uint name) { }
		public void LoadName(uint name) { }

		/// <summary>
		/// Returns the number of hits recorded in selection mode: none, since nothing is drawn.
		/// </summary>
		public int RenderMode(uint mode)
		{
			return 0;
		}

		public uint GenLists(int range)
		{
			uint first = nextName;
			nextName += (uint)Math.Max(range, 1);
			return first;
		}

		public void NewList(uint list, uint mode) { }
		public void EndList() { }
		public void CallList(uint list) { }
		public void DeleteLists(uint list, int range) { }

		public uint CreateShader(uint type)
		{
			return nextName++;
		}

		public void DeleteShader(uint shader) { }
		public void ShaderSource(uint shader, string source) { }
		public void CompileShader(uint shader) { }

		/// <summary>
		/// No shader is ever compiled, so nothing is written to parameters.
		/// </summary>
		public void GetShader(uint shader, uint pname, int[] parameters) { }
		public void GetShaderInfoLog(uint shader, int bufSize, IntPtr length, StringBuilder infoLog) { }
		public void GetShaderSource(uint shader, int bufSize, IntPtr length, StringBuilder source) { }

		public void Viewport(int x, int y, int width, int height)
		{
			viewport[0] = x;
			viewport[1] = y;
			viewport[2] = width;
			viewport[3] = height;
		}

		/// <summary>
		/// GL_VIEWPORT is answered; other names leave the array as it is.
		/// </summary>
		public void GetInteger(uint pname, int[] parameters)
		{
			if (pname == GL_VIEWPORT)
			{
				Array.Copy(viewport, parameters, Math.Min(4, parameters.Length));
			}
		}

		/// <summary>
		/// The three matrices are answered in column-major order; other names leave the array as
		/// it is.
		/// </summary>
		public void GetDouble(uint pname, double[] parameters)
		{
			List<double[]> stack = pname == GL_MODELVIEW_MATRIX ? modelView : pname == GL_PROJECTION_MATRIX ? projection : pname == GL_TEXTURE_MATRIX ? texture : null;
			if (stack != null)
			{
				Array.Copy(stack[stack.Count - 1], parameters, Math.Min(16, parameters.Length));
			}
		}

		public void MatrixMode(uint mode)
		{
			if (mode == GL_MODELVIEW)
			{
				current = modelView;
			}
			else if (mode == GL_PROJECTION)
			{
				current = projection;
			}
			else if (mode == GL_TEXTURE)
			{
				current = texture;
			}
		}

		public void LoadIdentity()
		{
			current[current.Count - 1] = Identity();
		}

		public void PushMatrix()
		{
			current.Add((double[])current[current.Count - 1].Clone());
		}

		/// <summary>
		/// Popping the last matrix is a stack underflow, which OpenGL ignores.
		/// </summary>
		public void PopMatrix()
		{
			if (current.Count > 1)
			{
				current.RemoveAt(current.Count - 1);
			}
		}

		public void Translate(float x, float y, float z)
		{
			Translate((double)x, y, z);
		}

		public void Translate(double x, double y, double z)
		{
			double[] m = Identity();
			m[12] = x;
			m[13] = y;
			m[14] = z;
			MultiplyCurrent(m);
		}

		public void Scale(float x, float y, float z)
		{
			double[] m = Identity();
			m[0] = x;
			m[5] = y;
			m[10] = z;
			MultiplyCurrent(m);
		}

		/// <summary>
		/// Rotates about the x, then the y, then the z axis, in degrees.
		/// </summary>
		public void Rotate(float angleX, float angleY, float angleZ)
		{
			Rotate(angleX, 1f, 0f, 0f);
			Rotate(angleY, 0f, 1f, 0f);
			Rotate(angleZ, 0f, 0f, 1f);
		}

		/// <summary>
		/// As glRotatef: angle in degrees about the axis (x, y, z), which is normalized.
		/// </summary>
		public void Rotate(float angle, float x, float y, float z)
		{
			double length = Math.Sqrt((double)x * x + (double)y * y + (double)z * z);
			if (length == 0.0)
			{
				return;
			}
			double ax = x / length, ay = y / length, az = z / length;
			double radians = angle * Math.PI / 180.0;
			double c = Math.Cos(radians), s = Math.Sin(radians), t = 1.0 - c;
			double[] m = Identity();
			m[0] = ax * ax * t + c;
			m[1] = ay * ax * t + az * s;
			m[2] = ax * az * t - ay * s;
			m[4] = ax * ay * t - az * s;
			m[5] = ay * ay * t + c;
			m[6] = ay * az * t + ax * s;
			m[8] = ax * az * t + ay * s;
			m[9] = ay * az * t - ax * s;
			m[10] = az * az * t + c;
			MultiplyCurrent(m);
		}

		/// <summary>
		/// As gluPerspective: fovy in degrees.
		/// </summary>
		public void Perspective(double fovy, double aspect, double zNear, double zFar)
		{
			double f = 1.0 / Math.Tan(fovy * Math.PI / 360.0);
			double[] m = new double[16];
			m[0] = f / aspect;
			m[5] = f;
			m[10] = (zFar + zNear) / (zNear - zFar);
			m[11] = -1.0;
			m[14] = 2.0 * zFar * zNear / (zNear - zFar);
			MultiplyCurrent(m);
		}

		/// <summary>
		/// As glOrtho.
		/// </summary>
		public void Ortho(double left, double right, double bottom, double top, double zNear, double zFar)
		{
			double[] m = Identity();
			m[0] = 2.0 / (right - left);
			m[5] = 2.0 / (top - bottom);
			m[10] = -2.0 / (zFar - zNear);
			m[12] = -(right + left) / (right - left);
			m[13] = -(top + bottom) / (top - bottom);
			m[14] = -(zFar + zNear) / (zFar - zNear);
			MultiplyCurrent(m);
		}

		/// <summary>
		/// As gluLookAt.
		/// </summary>
		public void LookAt(double eyex, double eyey, double eyez, double centerx, double centery, double centerz, double upx, double upy, double upz)
		{
			double[] f = Normalize(new[] { centerx - eyex, centery - eyey, centerz - eyez });
			double[] s = Normalize(Cross(f, new[] { upx, upy, upz }));
			double[] u = Cross(s, f);
			double[] m = Identity();
			m[0] = s[0];
			m[4] = s[1];
			m[8] = s[2];
			m[1] = u[0];
			m[5] = u[1];
			m[9] = u[2];
			m[2] = -f[0];
			m[6] = -f[1];
			m[10] = -f[2];
			MultiplyCurrent(m);
			Translate(-eyex, -eyey, -eyez);
		}

		/// <summary>
		/// As gluPickMatrix: restricts drawing to a width x height region centred on (x, y).
		/// </summary>
		public void PickMatrix(double x, double y, double width, double height, int[] viewport)
		{
			if (width <= 0.0 || height <= 0.0)
			{
				return;
			}
			Translate((viewport[2] - 2.0 * (x - viewport[0])) / width, (viewport[3] - 2.0 * (y - viewport[1])) / height, 0.0);
			Scale((float)(viewport[2] / width), (float)(viewport[3] / height), 1f);
		}

		/// <summary>
		/// As gluProject: maps object coordinates to window coordinates. Returns false, leaving the
		/// results alone, when the point projects to w = 0.
		/// </summary>
		public bool Project(double objx, double objy, double objz, double[] modelMatrix, double[] projMatrix, int[] viewport, double[] winx, double[] winy, double[] winz)
		{
			double[] eye = Transform(modelMatrix, new[] { objx, objy, objz, 1.0 });
			double[] clip = Transform(projMatrix, eye);
			if (clip[3] == 0.0)
			{
				return false;
			}
			double x = clip[0] / clip[3], y = clip[1] / clip[3], z = clip[2] / clip[3];
			winx[0] = viewport[0] + (1.0 + x) * viewport[2] / 2.0;
			winy[0] = viewport[1] + (1.0 + y) * viewport[3] / 2.0;
			winz[0] = (1.0 + z) / 2.0;
			return true;
		}

		private void MultiplyCurrent(double[] m)
		{
			double[] top = current[current.Count - 1];
			double[] result = new double[16];
			for (int column = 0; column < 4; column++)
			{
				for (int row = 0; row < 4; row++)
				{
					double sum = 0.0;
					for (int k = 0; k < 4; k++)
					{
						sum += top[k * 4 + row] * m[column * 4 + k];
					}
					result[column * 4 + row] = sum;
				}
			}
			current[current.Count - 1] = result;
		}

		private static double[] Transform(double[] m, double[] v)
		{
			double[] result = new double[4];
			for (int row = 0; row < 4; row++)
			{
				result[row] = m[row] * v[0] + m[4 + row] * v[1] + m[8 + row] * v[2] + m[12 + row] * v[3];
			}
			return result;
		}

		private static double[] Identity()
		{
			return new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
		}

		private static double[] Cross(double[] a, double[] b)
		{
			return new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
		}

		private static double[] Normalize(double[] v)
		{
			double length = Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]);
			return length == 0.0 ? v : new[] { v[0] / length, v[1] / length, v[2] / length };
		}
	}

	public enum RenderContextType
	{
		NativeWindow,
		FBO
	}

	/// <summary>
	/// The phase in which a scene element is drawn.
	/// </summary>
	public enum DrawPhase
	{
		Default,
		Main,
		Render,
		HitTest
	}
}

namespace SharpGL.RenderContextProviders
{
	/// <summary>
	/// Made by OpenGL.Create. GDI drawing over the GL image is always allowed here.
	/// </summary>
	public class RenderContextProvider
	{
		public bool GDIDrawingEnabled { get; } = true;
		public int Width { get; set; }
		public int Height { get; set; }
	}
}

namespace SharpGL.Version
{
	public enum OpenGLVersion
	{
		OpenGL2_1
	}
}

namespace SharpGL.Enumerations
{
	public enum LightModelParameter : uint
	{
		Ambient = 0x0B53
	}

	public enum HintTarget : uint
	{
		LineSmooth = 0x0C52
	}

	public enum HintMode : uint
	{
		Nicest = 0x1102
	}

	public enum BlendingSourceFactor : uint
	{
		SourceAlpha = 0x0302
	}

	public enum BlendingDestinationFactor : uint
	{
		OneMinusSourceAlpha = 0x0303
	}
}
