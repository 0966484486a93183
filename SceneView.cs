using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;
using SharpGL;
using SharpGL.SceneGraph;
using SharpGL.SceneGraph.Cameras;

/// <summary>
/// Allows the creation of an interactive scene that is rendered
/// with OpenGL.
/// </summary>
[TypeConverter(typeof(ExpandableObjectConverter))]
[XmlInclude(typeof(PerspectiveCamera))]
[XmlInclude(typeof(OrthographicCamera))]
[XmlInclude(typeof(FrustumCamera))]
[XmlInclude(typeof(LookAtCamera))]
[XmlInclude(typeof(ArcBallCamera))]
internal sealed class SceneView : IShaderProgram {
  #region Fields

  private Camera camera;
  private bool pickingEnabled;

  private OpenGL openGL = new OpenGL();
  private ButtonThemeHost m_scene = new ButtonThemeHost();
  private ObservableCollection<AssetInfo> assets = new ObservableCollection<AssetInfo>();
  /// <summary>
  /// The default background is fully transparent black.
  /// </summary>
  private SharpGL.SceneGraph.GLColor backgroundColour = new GLColor(0.0f, 0.0f, 0.0f, 0.0f);

  #endregion

  /// <summary>
  /// Initializes a new instance of the <see cref="SceneView"/> class.
  /// </summary>
  public SceneView()
    : base() {
    //	Set default options.
    this.SetPickingEnabled(true);

    // The view hands itself to the root node.
    this.m_scene.SetTheme(this);
  }


  /// <summary>
  /// This determines what objects are under the mouse.
  /// </summary>
  /// <param name="x">The x location of the mouse in viewport coords.</param>
  /// <param name="y">The y location of the mouse in viewport coords.</param>
  public IEnumerable<SceneElement> PickObjects(int x, int y) {
    //	The list of objects under the mouse.
    var selectedObjects = new List<SceneElement>();

    //	If we have no camera, don't bother.
    if (camera == null)
      return selectedObjects;

    //	Get the viewport.
    int[] viewport = new int[4];
    // The viewport array holds x, y, width and height.
    openGL.GetInteger(OpenGL.GL_VIEWPORT, viewport);

    // OpenGL counts y from the bottom, while the mouse counts from the top. For example, height
    // 600 and mouse y 100 give 500.
    y = viewport[3] - y;

    //	Create a selection buffer.
    uint[] selectBuffer = new uint[512];
    // Each hit record is a name count, min z, max z, then the names. On overflow OpenGL returns a
    // negative hit count, so the loop below adds nothing.
    openGL.SelectBuffer(512, selectBuffer);

    //	Enter selection mode.
    openGL.RenderMode(OpenGL.GL_SELECT);

    //	Initialize the names.
    openGL.InitNames();
    // The placeholder entry lets LoadName replace the top of the stack. Real names start at 1.
    openGL.PushName(0);

    //	Push the projection matrix.
    openGL.MatrixMode(OpenGL.GL_PROJECTION);
    // Pushed so picking leaves the projection untouched. It is popped after the select pass.
    openGL.PushMatrix();
    openGL.LoadIdentity();

    //	Apply a pick matrix.
    openGL.PickMatrix(x, y, 4, 4, viewport);

    //	Apply perspective to the pick matrix
    camera.TransformProjectionMatrix(openGL);

    //	Go back to model view.
    openGL.MatrixMode(OpenGL.GL_MODELVIEW);
    // The modelview starts from identity, and transform nodes push their own matrices onto it.
    openGL.LoadIdentity();

    //	Render the scene in selection mode.
    Dictionary<uint, SceneElement> selectionLookup = new Dictionary<uint, SceneElement>();
    // Only pickable nodes consume a name, so the names are 1, 2, 3... in traversal order.
    uint pickNameCounter = 1;
    TraceSelectMode(m_scene, selectionLookup, ref pickNameCounter);

    //	Get out of select mode.
    openGL.MatrixMode(OpenGL.GL_PROJECTION);
    openGL.PopMatrix();
    openGL.MatrixMode(OpenGL.GL_MODELVIEW);

    //	Get back to render mode.
    openGL.Flush();
    // Leaving select mode returns the number of hit records written.
    int numHits = openGL.RenderMode(OpenGL.GL_RENDER);

    //	Go through the hits.
    uint offset = 0;
    //	Go through each of the hits.
    for (int hit = 0; hit < numHits; hit++) {
      //	Get the number of names.
      uint numNames = selectBuffer[offset++];

      //	Ignore 2 fields we do not need - minz and maxz.
      offset++;
      // These two skip the min z and max z fields.
      offset++;

      //	If we have names, add the one we just hit.
      if (numNames != 0) {
        //	Go through each of the names we hit.
        for (int name = 0; name < numNames; name++) {
          //	Get the selected object and add it to our list.
          var hitName = selectBuffer[offset++];
          // The names are the ones registered in TraceSelectMode.
          selectedObjects.Add(selectionLookup[hitName]);
        }
      }
    }

    //	Return the list of selected objects.
    return selectedObjects;
  }

  /// <summary>
  /// Renders the SceneGraph within the viewport.
  /// </summary>
  public void Draw(Camera overridecamera) {
    // A non-null override wins, and null falls back to the current camera.
    var cameratouse = overridecamera == null ? camera : overridecamera;

    //	Set the background colour.
    float[] col = backgroundColour;
    // The colour converts to an RGBA float array.
    openGL.ClearColor(col[0], col[1], col[2], col[3]);

    //	Apply the camera projection.
    if (cameratouse != null)
      cameratouse.Project(openGL);
    //	Clear the color, depth and stencil buffers.
    openGL.Clear(SharpGL.OpenGL.GL_COLOR_BUFFER_BIT | SharpGL.OpenGL.GL_DEPTH_BUFFER_BIT | SharpGL.OpenGL.GL_STENCIL_BUFFER_BIT);

    //	Render the scene.
    RenderNode(m_scene, DrawPhase.Render);

    openGL.Flush();
  }

  /// <summary>
  /// Render a sceneGraph item.
  /// </summary>
  /// <param name="item">SceneGraph item to render.</param>
  /// <param name="mode">The phase in which the item is drawn.</param>
  public void RenderNode(SceneElement item, DrawPhase mode) {
    //	If we're hidden, don't continue.
    if (!item.IsVisible)
      return;

    //	Call the item's pre-render cycle.
    foreach (ViewItem itemComponent in item.GetComponents()) {
      // Components run forward before the node and in reverse after it, so their state changes
      // nest.
      if (itemComponent.IsEnabled())
        itemComponent.DrawScene(openGL, item);
    }


    // Draw scene elements.
    if (item is IGLSceneElement) {
      ((IGLSceneElement)item).Draw(openGL);
    }

    // Apply the transformation of transform nodes.
    if (item is TransformNode) {
      ((TransformNode)item).PushTransform(openGL);
    }

    // Apply the material, if there is one.
    if (item is IMaterialHolder && ((IMaterialHolder)item).GetMaterial() != null) {
      ((IMaterialHolder)item).GetMaterial().Push(openGL);
    }

    // Render the item.
    if (item is IGLRenderable) {
      // The node renders after its transform and material are applied. IGLSceneElement.Draw above
      // runs before the node's own transform.
      var itemAsRenderable = (IGLRenderable)item;
      itemAsRenderable.Render(openGL, mode);
    }

    // Remove the material again.
    if (item is IMaterialHolder && ((IMaterialHolder)item).GetMaterial() != null) {
      ((IMaterialHolder)item).GetMaterial().Pop(openGL);
    }

    // When picking is on, bounding volumes are also drawn in the normal pass.
    if (IsPickingEnabled() && item is IResourceProvider) {
      ((IResourceProvider)item).GetBounds().Render(openGL, mode);
    }

    // Render all children.
    foreach (SceneElement child in item.GetChildren()) {
      // Children inherit this node's transform, but not its material, which was popped above.
      RenderNode(child, mode);
    }

    // Restore the transformation.
    if (item is TransformNode) {
      ((TransformNode)item).PopTransform(openGL);
    }

    // Call the item's post-render cycle.
    for (int componentIndex = item.GetComponents().Count - 1; componentIndex >= 0; componentIndex--) {
      if (item.GetComponents()[componentIndex].IsEnabled()) {
        item.GetComponents()[componentIndex].EndScene(openGL, item);
      }
    }
  }

  /// <summary>
  /// This mirrors RenderNode for GL_SELECT. It skips the camera and draws only bounds, tagging each
  /// with a unique name.
  /// </summary>
  private void TraceSelectMode(SceneElement item, Dictionary<uint, SceneElement> selectionLookup, ref uint pickNameCounter) {
    //	If we're hidden or the camera, don't continue.
    if (!item.IsVisible || ReferenceEquals(item, this.camera))
      return;

    //	Call the item's pre-render cycle.
    foreach (ViewItem itemComponent in item.GetComponents()) {
      if (itemComponent.IsEnabled())
        itemComponent.DrawScene(openGL, item);
    }

    //	Apply the transformation of transform nodes.
    if (item is TransformNode) {
      TransformNode transformItem = (TransformNode)item;
      transformItem.PushTransform(openGL);
    }

    //	If we can be picked, render for selection.
    if (item is IResourceProvider) {
      // LoadName replaces the top name, so each hit carries exactly one name.
      openGL.LoadName(pickNameCounter);
      selectionLookup[pickNameCounter] = item;

      IResourceProvider provider = (IResourceProvider)item;
      provider.GetBounds().Render(openGL, DrawPhase.HitTest);

      //	Increment the name counter.
      pickNameCounter++;
    }

    foreach (SceneElement child in item.GetChildren()) {
      TraceSelectMode(child, selectionLookup, ref pickNameCounter);
    }

    // This pop matches the push above and must run after the children.
    if (item is TransformNode) {
      TransformNode transformItem = (TransformNode)item;
      transformItem.PopTransform(openGL);
    }

    //	Call the item's post-render cycle.
    for (int componentIndex = item.GetComponents().Count - 1; componentIndex >= 0; componentIndex--) {
      // Post-render runs in reverse order to undo the pre-render calls.
      if (item.GetComponents()[componentIndex].IsEnabled()) {
        var curComp = item.GetComponents()[componentIndex];
        curComp.EndScene(openGL, item);
      }
    }
  }

  /// <summary>
  /// Resize the viewport.
  /// </summary>
  /// <param name="width">The new width.</param>
  /// <param name="height">The new height.</param>
  public void Resize(int width, int height) {
    //	If we are not set up, don't do this.
    if (width == -1 || height == -1)
      return;

    //	Set the viewport.
    this.openGL.Viewport(0, 0, width, height);

    //	Set the projection for the camera.
    if (camera != null) {
      // For example, 800×600 gives 1.333.
      camera.AspectRatio = (float)width / (float)height;
      camera.Project(openGL);
    }

  }

  public void InitializeGL(OpenGL gl) {
  }

  /// <summary>
  /// Gets the SharpGL OpenGL instance.
  /// </summary>
  [Description("OpenGL API Wrapper Class")]
  [Category("OpenGL/External")]
  [XmlIgnore]
  public OpenGL GLContext {
    get { return openGL; }
    // Replacing the context redirects every later GL call in this class.
    set { openGL = value; }
  }

  /// <summary>
  /// Gets or sets the scene graph.
  /// </summary>
  /// <value>
  /// The scene graph.
  /// </value>
  [Description("The top-level object in the Scene Tree")]
  [Category("Scene")]
  public ButtonThemeHost RootNode {
    get { return m_scene; }
    set { m_scene = value; }
  }

  /// <summary>
  /// Gets the scene assets.
  /// </summary>
  /// <value>
  /// The assets.
  /// </value>
  [Description("The scene assets.")]
  [Category("Scene")]
  public ObservableCollection<AssetInfo> Assets {
    get { return assets; }
  }

  /// <summary>
  /// Gets or sets the current camera.
  /// </summary>
  /// <value>
  /// The current camera.
  /// </value>
  [Description("The current camera being used to view the scene.")]
  [Category("Scene")]
  public Camera CurrentCamera {
    get { return camera; }
    set { camera = value; }
  }

  /// <summary>
  /// Gets or sets the background colour.
  /// </summary>
  /// <value>
  /// The background colour.
  /// </value>
  [Description("The background colour.")]
  [Category("Scene")]
  public System.Drawing.Color BackgroundColor {
    // The value converts through GLColor's implicit conversions in both directions.
    get { return backgroundColour; }
    set { backgroundColour = value; }
  }

  /// <summary>
  /// Gets a value indicating whether picking volumes are rendered.
  /// </summary>
  public bool IsPickingEnabled() {
    return pickingEnabled;
  }

  public void SetPickingEnabled(bool value) {
    pickingEnabled = value;
  }

  public OpenGL GetGLContext() {
    return openGL;
  }
}
