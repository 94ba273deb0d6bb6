/*
 * Checks the BBT_Y_BQ_R_0 draw method against the stub drawing table. Draw runs the action as the
 * host would and returns only the objects that the call added. Numbers fixes the seat dimensions
 * and varies only the angle, slope, turn and offset, and AssertPoint compares coordinates within
 * 1e-6. The table is static and shared, so objects pile up across tests, and each test finds its
 * own by diffing keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MainFormWithIterface;
using Mrx.Plugin;
using Xunit;

namespace DrawMethod_BBT_Y_BQ_R_0.Tests
{
    public class DrawMethodTests
    {
        // Runs the action registered under the draw type, as the host does, and returns what it adds.
        private static List<CadObject> Draw(Dictionary<string, string> s, Dictionary<string, double> d, out Exception error)
        {
            IDrawMethod method = new DrawMethod_BBT_Y_BQ_R_0();
            var (names, action) = method.DrawMethod();
            var actions = names.ToDictionary(n => n, n => action);
            // The keys are copied before the call so that objects left by earlier tests are
            // excluded.
            var before = CCreateObject.Objects.Keys.ToList();
            // The exception is captured rather than rethrown, so objects added before a throw can
            // still be inspected.
            error = Record.Exception(() => actions["BBT_Y_BQ_R_0"](s, d, new List<ulong>()));
            return CCreateObject.Objects.Where(o => !before.Contains(o.Key)).Select(o => o.Value).ToList();
        }

        /// <summary>
        /// The turn goes under the key "北偏角", and x, y and z give the move offset.
        /// </summary>
        private static Dictionary<string, double> Numbers(double a, double p, double turn, double x, double y, double z)
        {
            return new Dictionary<string, double>
            {
                ["BQL"] = 1000, ["BQH1"] = 300, ["BQH2"] = 200, ["BQW1"] = 400, ["BQW2"] = 100, ["BQW3"] = 150,
                ["P"] = p, ["a"] = a, ["W"] = 50, ["x"] = x, ["y"] = y, ["z"] = z, ["北偏角"] = turn,
            };
        }

        private static void AssertPoint(double x, double y, double z, Point p)
        {
            // Tolerance absorbs the rounding of sine and cosine in the rotation.
            Assert.Equal(new[] { x, y, z }, new[] { p.X, p.Y, p.Z }, (u, v) => Math.Abs(u - v) < 1e-6);
        }

        [Fact]
        public void DrawsOneTurnedMovedColouredSolidWithEveryParameter()
        {
            var s = new Dictionary<string, string> { ["color"] = "Red", ["name"] = "seat 1" };
            // The angle is 90, the slope 0, the turn 90 and the move (10, 20, 30).
            var d = Numbers(90, 0, 90, 10, 20, 30);

            CadObject seat = Assert.Single(Draw(s, d, out Exception error));

            Assert.Null(error);
            Assert.Equal(16, seat.Points.Count);
            // (500, -1000, 500) turned to (1000, 500, 500), then moved by (10, 20, 30).
            AssertPoint(1010, 520, 530, seat.Points[0]);
            // (400, 0, 300) turns to (0, 400, 300), then moves to (10, 420, 330).
            AssertPoint(10, 420, 330, seat.Points[15]);
            foreach (var p in s)
                Assert.Equal(p.Value, seat.XData[p.Key]);
            // Each number is stored as XData in its default ToString form.
            foreach (var p in d)
                Assert.Equal(p.Value.ToString(), seat.XData[p.Key]);
            // The colour name "Red" gives full red.
            Assert.Equal(((byte)255, (byte)0, (byte)0), seat.Color);
        }

        [Fact]
        public void SkewedSlopedSeatFollowsTheAngleAndTheSlope()
        {
            // A hex colour gives one byte per pair of digits.
            var s = new Dictionary<string, string> { ["color"] = "#336699" };

            CadObject seat = Assert.Single(Draw(s, Numbers(30, 45, 0, 0, 0, 0), out Exception error));

            // W1 = 500, BC = 2000, A = -895, B = -595, q = -695, C = 500√3, E = 150√3, w = 100√3.
            double r3 = Math.Sqrt(3);
            AssertPoint(500, 500 * r3 - 2000, -900, seat.Points[1]);
            AssertPoint(350, 350 * r3 - 2000, -100, seat.Points[4]);
            AssertPoint(350, 350 * r3, -300, seat.Points[11]);
            AssertPoint(400, 400 * r3, -400, seat.Points[15]);
            Assert.Equal(((byte)0x33, (byte)0x66, (byte)0x99), seat.Color);
        }

        [Fact]
        public void MissingColourThrowsAfterTheSeatIsDrawn()
        {
            var s = new Dictionary<string, string> { ["name"] = "seat 2" };

            CadObject seat = Assert.Single(Draw(s, Numbers(90, 0, 0, 0, 0, 0), out Exception error));

            // Without "color" the action throws, yet the seat is already in the table with no
            // colour, so colouring comes after drawing.
            Assert.IsType<KeyNotFoundException>(error);
            Assert.Null(seat.Color);
        }
    }
}
