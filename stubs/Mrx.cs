// Stand-in for the CAD's API (namespaces Mrx and Mrx.Plugin): no geometry kernel, only a table of
// the drawing's objects by id, each with its kind, points, XData and colour.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mrx.Plugin
{
    public struct Point
    {
        public double X, Y, Z;

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public class CadObject
    {
        public string Kind;
        public List<Point> Points;
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public (byte R, byte G, byte B)? Color;
    }

    public static class CCreateObject
    {
        internal static readonly Dictionary<ulong, CadObject> Table = new Dictionary<ulong, CadObject>();
        private static ulong lastId;

        public static IReadOnlyDictionary<ulong, CadObject> Objects => Table;

        private static ulong Add(string kind, IEnumerable<Point> points)
        {
            Table.Add(++lastId, new CadObject { Kind = kind, Points = points.ToList() });
            return lastId;
        }

        // Callers pass the first element of an array by ref and its length, as for a native call.
        private static unsafe T[] Read<T>(ref T first, int count) where T : unmanaged
        {
            var items = new T[count];
            fixed (T* p = &first)
            {
                for (int i = 0; i < count; i++)
                    items[i] = p[i];
            }
            return items;
        }

        public static ulong CreatePline(ref Point first, int count, bool closed)
        {
            return Add(closed ? "Closed polyline" : "Polyline", Read(ref first, count));
        }

        public static ulong LoftSolid(ref ulong first, int count)
        {
            return Add("Solid", Read(ref first, count).SelectMany(id => Table[id].Points));
        }

        // The union takes the place of the given solids.
        public static ulong BoolUnion(ref ulong first, int count)
        {
            ulong[] ids = Read(ref first, count);
            ulong union = Add("Solid", ids.SelectMany(id => Table[id].Points));
            foreach (ulong id in ids)
                ObjectDelete(id);
            return union;
        }

        public static void ObjectDelete(ulong id)
        {
            if (!Table.Remove(id))
                throw new KeyNotFoundException($"No object {id} in the drawing.");
        }

        private static void Map(ulong id, Func<Point, Point> f)
        {
            List<Point> points = Table[id].Points;
            for (int i = 0; i < points.Count; i++)
                points[i] = f(points[i]);
        }

        // Counter-clockwise about the Z axis through the origin, by angle degrees.
        public static void ObjectTransform_Z(ulong id, double angle)
        {
            double cos = Math.Cos(angle * Math.PI / 180), sin = Math.Sin(angle * Math.PI / 180);
            Map(id, p => new Point(p.X * cos - p.Y * sin, p.X * sin + p.Y * cos, p.Z));
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            Map(id, p => new Point(p.X + to.X - from.X, p.Y + to.Y - from.Y, p.Z + to.Z - from.Z));
        }
    }
}

namespace Mrx
{
    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value)
        {
            Plugin.CCreateObject.Table[id].XData[key] = value;
        }

        public static void SetObjectColor(ulong id, byte r, byte g, byte b)
        {
            Plugin.CCreateObject.Table[id].Color = (r, g, b);
        }
    }
}
