using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using ZedGraph;

/// <summary>
/// Ring buffer where tail is the oldest slot and head the newest, and both are -1 when empty. Once
/// the buffer is full, each add overwrites the oldest point.
/// </summary>
[Serializable]
sealed class RollingPointPairList : IPointList, ICloneable, ISerializable, IPointListEdit
{
	[CLSCompliant(false)]
	protected PointPair[] points;

	[CLSCompliant(false)]
	protected int head;

	[CLSCompliant(false)]
	protected int tail;

	public RollingPointPairList(int capacity)
		: this(capacity, false)
	{
		points = new PointPair[capacity];
		head = (tail = -1);
	}

	public RollingPointPairList(int capacity, bool preLoad)
	{
		points = new PointPair[capacity];
		head = (tail = -1);
		if (preLoad)
		{
			for (int i = 0; i < capacity; i++)
			{
				points[i] = new PointPair();
			}
		}
	}

	/// <summary>
	/// Copies the points oldest first, so the copy is full and its capacity equals the source
	/// count.
	/// </summary>
	public RollingPointPairList(IPointList source)
	{
		points = new PointPair[source.Count];
		for (int i = 0; i < source.Count; i++)
		{
			points[i] = new PointPair(source[i]);
		}
		head = source.Count - 1;
		tail = 0;
	}

	protected RollingPointPairList(SerializationInfo info, StreamingContext context)
	{
		info.GetInt32("version");
		head = info.GetInt32("iLast");
		tail = info.GetInt32("iFirst");
		points = (PointPair[])info.GetValue("pointAry", typeof(PointPair[]));
	}

	public int GetCapacity()
	{
		return points.Length;
	}

	/// <summary>
	/// When the data wraps, as with capacity 5, tail 3 and head 1, the count is 5 - 3 + 1 + 1 = 4
	/// (slots 3, 4, 0, 1).
	/// </summary>
	public int Count
	{
		get
		{
			if (head == -1)
			{
				return 0;
			}
			if (head > tail)
			{
				return head - tail + 1;
			}
			if (tail > head)
			{
				return points.Length - tail + head + 1;
			}
			return 1;
		}
	}

	public bool IsEmpty()
	{
		return head == -1;
	}

	public PointPair this[int index]
	{
		get
		{
			if (index >= Count || index < 0)
			{
				throw new ArgumentOutOfRangeException();
			}
			// Maps a logical index to a slot: with capacity 5 and tail 3, index 2 becomes slot 5,
			// which wraps to 0.
			index += tail;
			if (index >= points.Length)
			{
				index -= points.Length;
			}
			return points[index];
		}
		set
		{
			if (index >= Count || index < 0)
			{
				throw new ArgumentOutOfRangeException();
			}
			index += tail;
			if (index >= points.Length)
			{
				index -= points.Length;
			}
			points[index] = value;
		}
	}

	object ICloneable.Clone()
	{
		return Copy();
	}

	public RollingPointPairList Copy()
	{
		return new RollingPointPairList(this);
	}

	public void Clear()
	{
		head = (tail = -1);
	}

	private int GetNextIndex()
	{
		if (head == -1)
		{
			tail = (head = 0);
		}
		else
		{
			if (++head == points.Length)
			{
				head = 0;
			}
			// Head reaching tail means the buffer was full, so tail moves on and drops the oldest
			// point.
			if (head == tail && ++tail == points.Length)
			{
				tail = 0;
			}
		}
		return head;
	}

	public void Add(PointPair point)
	{
		points[GetNextIndex()] = point;
	}

	public void AddRange(IPointList source)
	{
		for (int i = 0; i < source.Count; i++)
		{
			Add(source[i]);
		}
	}

	/// <summary>
	/// Returns the oldest point; throws when empty.
	/// </summary>
	public PointPair RemoveFirst()
	{
		if (tail == -1)
		{
			throw new InvalidOperationException(ResourceStrings.GetString(23522882));
		}
		PointPair result = points[tail];
		if (tail == head)
		{
			tail = (head = -1);
			return result;
		}
		if (++tail == points.Length)
		{
			tail = 0;
		}
		return result;
	}

	public void RemoveAt(int index)
	{
		int Count = this.Count;
		if (index >= Count || index < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		// Shifts every later point down one slot, then drops the now-duplicated newest slot.
		for (int i = index; i < Count - 1; i++)
		{
			int current = (i + tail) % points.Length;
			int next = (current + 1) % points.Length;
			points[current] = points[next];
		}
		RemoveLast();
	}

	public void RemoveRange(int index, int count)
	{
		int Count = this.Count;
		if (index >= Count || index < 0 || count < 0 || count > Count)
		{
			throw new ArgumentOutOfRangeException();
		}
		// Each pass removes at the same index because the later points shift down.
		for (int i = 0; i < count; i++)
		{
			RemoveAt(index);
		}
	}

	public PointPair RemoveLast()
	{
		if (tail == -1)
		{
			throw new InvalidOperationException(ResourceStrings.GetString(23522882));
		}
		PointPair result = points[head];
		if (tail == head)
		{
			tail = (head = -1);
			return result;
		}
		if (--head == -1)
		{
			head = points.Length - 1;
		}
		return result;
	}

	public PointPair PeekLast()
	{
		if (head == -1)
		{
			throw new InvalidOperationException(ResourceStrings.GetString(23522882));
		}
		return points[head];
	}

	/// <summary>
	/// Reuses the PointPair already in the slot instead of allocating, so anyone holding an
	/// overwritten point sees the new values. Preloading fills every slot so this path never
	/// allocates.
	/// </summary>
	public void AddPoint(double x, double y, double z, object tag)
	{
		GetNextIndex();
		if (points[head] == null)
		{
			points[head] = new PointPair(x, y, z, tag);
			return;
		}
		points[head].X = x;
		points[head].Y = y;
		points[head].Z = z;
		points[head].Tag = tag;
	}

	public void AddPoint(double x, double y)
	{
		// Z defaults to double.MaxValue here, while AddPoints starts Z at 0.0.
		AddPoint(x, y, double.MaxValue, null);
	}

	public void AddPoint(double x, double y, object tag)
	{
		AddPoint(x, y, double.MaxValue, tag);
	}

	public void AddPoint(double x, double y, double z)
	{
		AddPoint(x, y, z, null);
	}

	/// <summary>
	/// A null array yields the 1-based index, and a shorter array is padded with double.MaxValue.
	/// With x of length 2 and y of length 3, the third point gets x = double.MaxValue.
	/// </summary>
	public void AddPoints(double[] x, double[] y)
	{
		int num = 0;
		if (x != null)
		{
			num = x.Length;
		}
		if (y != null && y.Length > num)
		{
			num = y.Length;
		}
		for (int i = 0; i < num; i++)
		{
			PointPair pointPair = new PointPair(0.0, 0.0, 0.0);
			if (x == null)
			{
				pointPair.X = (double)i + 1.0;
			}
			else if (i < x.Length)
			{
				pointPair.X = x[i];
			}
			else
			{
				pointPair.X = double.MaxValue;
			}
			if (y == null)
			{
				pointPair.Y = (double)i + 1.0;
			}
			else if (i < y.Length)
			{
				pointPair.Y = y[i];
			}
			else
			{
				pointPair.Y = double.MaxValue;
			}
			Add(pointPair);
		}
	}

	public void AddPoints(double[] x, double[] y, double[] z)
	{
		int num = 0;
		if (x != null)
		{
			num = x.Length;
		}
		if (y != null && y.Length > num)
		{
			num = y.Length;
		}
		if (z != null && z.Length > num)
		{
			num = z.Length;
		}
		for (int i = 0; i < num; i++)
		{
			PointPair pointPair = new PointPair();
			if (x == null)
			{
				pointPair.X = (double)i + 1.0;
			}
			else if (i < x.Length)
			{
				pointPair.X = x[i];
			}
			else
			{
				pointPair.X = double.MaxValue;
			}
			if (y == null)
			{
				pointPair.Y = (double)i + 1.0;
			}
			else if (i < y.Length)
			{
				pointPair.Y = y[i];
			}
			else
			{
				pointPair.Y = double.MaxValue;
			}
			if (z == null)
			{
				pointPair.Z = (double)i + 1.0;
			}
			else if (i < z.Length)
			{
				pointPair.Z = z[i];
			}
			else
			{
				pointPair.Z = double.MaxValue;
			}
			Add(pointPair);
		}
	}

	[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// The keys iLast and iFirst hold head and tail and must match the deserializing
		// constructor, which reads the version and ignores it.
		info.AddValue("version", 10);
		info.AddValue("iLast", head);
		info.AddValue("iFirst", tail);
		info.AddValue("pointAry", points);
	}
}
