/*
 * Runs one draw method outside the host. The first argument names the draw type, and each later
 * key=value pair goes into the number table if its value parses as an invariant-culture float, or
 * into the string table if not. It then invokes the action registered under that name and prints
 * every object in the drawing with its kind, colour, points and XData.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MainFormWithIterface;
using Mrx.Plugin;

namespace Example
{
    // Does the loading host's part: Example.exe <draw type> key=value ...
    public static class Program
    {
        public static void Main(string[] args)
        {
            IDrawMethod method = new DrawMethod_BBT_Y_BQ_R_0.DrawMethod_BBT_Y_BQ_R_0();
            var (names, action) = method.DrawMethod();
            // Every returned name maps to the same single action.
            var actions = names.ToDictionary(name => name, name => action);

            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            foreach (string item in args.Skip(1))
            {
                // The limit of two keeps any later '=' inside the value.
                string[] pair = item.Split(new[] { '=' }, 2);
                if (double.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                    d[pair[0]] = number;
                else
                    s[pair[0]] = pair[1];
            }
            // An unregistered draw type throws KeyNotFoundException here.
            actions[args[0]](s, d, new List<ulong>());

            foreach (var o in CCreateObject.Objects)
            {
                Console.WriteLine($"{o.Key}: {o.Value.Kind}, colour {o.Value.Color?.ToString() ?? "none"}");
                foreach (Point p in o.Value.Points)
                    Console.WriteLine($"  ({p.X:0.###}, {p.Y:0.###}, {p.Z:0.###})");
                foreach (var x in o.Value.XData)
                    Console.WriteLine($"  {x.Key} = {x.Value}");
            }
        }
    }
}
