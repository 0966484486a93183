/*
 * Finds the first vertex, from startIndex on, inside a tolerance box around a target, returning
 * its index or -1 when none matches.
 */
using System.Reflection.Emit;
using System.Security.AccessControl;
using System.Collections.Generic;
using SharpGL;

static class VertexFinder
{
    public static int FindNearbyVertex(List<SharpGL.SceneGraph.Vertex> vertices, int startIndex, SharpGL.SceneGraph.Vertex target, float tolerance)
    {
        for (int i = startIndex; i < vertices.Count; i++)
        {
            // Each axis must lie strictly inside (target - tolerance, target + tolerance); e.g.
            // with target X 2 and tolerance 0.5, X 2.25 passes but X 2.5 is skipped. A tolerance
            // of zero or less matches nothing.
            if (vertices[i].X <= target.X - tolerance)
            {
                continue;
            }
            if (vertices[i].X >= target.X + tolerance)
            {
                continue;
            }
            if (vertices[i].Y <= target.Y - tolerance)
            {
                continue;
            }
            if (vertices[i].Y >= target.Y + tolerance)
            {
                continue;
            }
            if (vertices[i].Z <= target.Z - tolerance)
            {
                continue;
            }
            if (vertices[i].Z >= target.Z + tolerance)
            {
                continue;
            }
            return i;
        }
        return -1;
    }
}
