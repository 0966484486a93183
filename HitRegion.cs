/*
 * Mutable rectangle used for hit testing: position and size are set separately, Contains tests a
 * point against it, and an integer index is carried along for the caller.
 */
using System.Drawing;

public sealed class HitRegion
{
  private float x;
  private float y;
  private float height;
  private float width;
  private int index;

  public HitRegion(float size)
  {
    this.x = size;
    this.y = size;
    this.width = size;
    this.height = size;
  }

  public void SetX(float value)
  {
    this.x = value;
  }

  public void SetY(float value)
  {
    this.y = value;
  }

  public float GetHeight()
  {
    return this.height;
  }

  public void SetHeight(float value)
  {
    this.height = value;
  }

  public void SetWidth(float value)
  {
    this.width = value;
  }

  /// <summary>
  /// RectangleF.Contains includes the left and top edges and excludes the right and bottom ones.
  /// </summary>
  public bool Contains(PointF point)
  {
    return new RectangleF(this.x, this.y, this.width, this.height).Contains(point.X, point.Y);
  }

  public int GetIndex()
  {
    return this.index;
  }

  public void SetIndex(int value)
  {
    this.index = value;
  }

  /// <summary>
  /// The casts truncate toward zero; e.g. 2.7 becomes 2 and -1.5 becomes -1.
  /// </summary>
  public Rectangle ToRectangle()
  {
    return new Rectangle((int) this.x, (int) this.y, (int) this.width, (int) this.height);
  }
}
