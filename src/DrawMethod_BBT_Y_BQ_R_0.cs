/*
 * Builds one 3D solid for the plugin draw method named "BBT_Y_BQ_R_0" from numeric and string
 * parameters. The returned delegate computes four rectangular outlines in local coordinates and
 * lofts them in pairs. It unions the two lofted solids and deletes the outlines. It then turns the
 * union about Z, moves it to the insertion point, writes every input pair to it as extended data
 * and colors it.
 */
using System;
using System.Collections.Generic;

using Mrx;
using Mrx.Plugin;
using MainFormWithIterface;

using System.Drawing;
using System.Web.UI.WebControls;

using Point = Mrx.Plugin.Point;



namespace DrawMethod_BBT_Y_BQ_R_0
{
    public class DrawMethod_BBT_Y_BQ_R_0 : IDrawMethod
    {
        
        /// <summary>
        /// The tuple pairs the names this method answers to with the drawing delegate; s carries
        /// string parameters such as "color", and d carries the numeric sizes, angles and insertion
        /// point.
        /// </summary>
        public (string[], Action<Dictionary<string, string>, Dictionary<string, double>,List<ulong>>) DrawMethod()
        {
            return (new string[] { "BBT_Y_BQ_R_0" }, delegate (Dictionary<string, string> s, Dictionary<string, double> d,List<ulong> tempIds)
            {
                //输入参数
                double BQL = d["BQL"];
                // Each key read from d must be present, or the indexer throws KeyNotFoundException
                // before anything is drawn.
                double BQH1 = d["BQH1"];
                double BQH2 = d["BQH2"];
                double BQW1 = d["BQW1"];
                double BQW2 = d["BQW2"];
                double BQW3 = d["BQW3"];

                // P is a slope angle in degrees turned into a rise per unit run, so P = 45 gives k
                // = 1. The angle a is kept in radians and must not be 0 or 180 degrees, where its
                // sine is zero.
                double k = Math.Tan(d["P"] * Math.PI / 180);//坡度
                double Ad = d["a"] * Math.PI / 180;//角度

                double W = d["W"];//对应里材料外

                // Every Z coordinate below subtracts D again, so D cancels out and does not shift
                // the solid.
                double D = 5;//D = 5




                //取算表达式
            double W1 = BQW1 + BQW2;
            double H = BQH1 + BQH2;
            // BC is the slanted length in Y; with a = 90 degrees the sine is 1 and BC equals BQL.
            double BC = BQL / Math.Sin(Ad);
            // A, B and q lower or raise each outline by slope times slanted width. For example,
            // with a = 90, k = 1, W1 = 10 and W = 4, A - D is -6.
            double A = D - (W1 - W) /Math.Sin(Ad)* k;
            double B = D - (W1 - W) /Math.Sin(Ad)* k + BQW3 /Math.Sin(Ad)* k;
            double q = D - (W1 - W) /Math.Sin(Ad)* k + (W1 - BQW1) / Math.Sin(Ad)* k;
            // C, E and w shift outlines in Y by the skew from a right angle; at a = 90 degrees all
            // three are zero.
            double C = W1 * Math.Tan(Math.Abs(Ad - Math.PI / 2));
            double E = BQW3 * Math.Tan(Math.Abs(Ad - Math.PI / 2));
            double w = (W1 - BQW1) * Math.Tan(Math.Abs(Ad - Math.PI / 2));

                //墙座插入点
                double x = d["x"];
                double y = d["y"];
                double z = d["z"];
                double ad = d["北偏角"];

                //图板绘制坐标构造
                //实体一
                Point[] verts1 = new Point[]
                {
					new Point(W1,  C - BC,    A - D+H),
                    new Point(W1,  C - BC,    A - D),
					new Point(W1,  C,  A - D),
                    new Point(W1,  C,  A - D+H),
                };
                //实体二
                Point[] verts2 = new Point[]
                {
					new Point(W1-BQW3,  C - E - BC,    B - D+H),
                    new Point(W1-BQW3,  C - E - BC,    B - D),
                    new Point(W1-BQW3,  C - E, B- D),
                    new Point(W1-BQW3,  C- E,   B- D+H),
                };
                //实体三
                Point[] verts3 = new Point[]
                {
					new Point(W1-BQW3,  C - E - BC,    B - D+BQH1),
                    new Point(W1-BQW3,  C - E - BC,    B - D),
                    new Point(W1-BQW3,  C - E, B- D),
                    new Point(W1-BQW3,  C- E, B- D+BQH1),
                };
                //实体四
                Point[] verts4 = new Point[]
                {
					new Point(BQW1,  -w + C- BC,    q - D+BQH1),
                    new Point(BQW1,  -w + C - BC,    q- D),
                    new Point(BQW1,  -w + C, q - D),
                    new Point(BQW1,  -w + C,    q- D+BQH1),
                };

                //绘制
                ulong id1 = CCreateObject.CreatePline(ref verts1[0], verts1.Length, true); //创建多段线1
                ulong id2 = CCreateObject.CreatePline(ref verts2[0], verts2.Length, true); //创建多段线2
                ulong id3 = CCreateObject.CreatePline(ref verts3[0], verts3.Length, true);
                ulong id4 = CCreateObject.CreatePline(ref verts4[0], verts4.Length,true);
                // Outlines 1 and 2 span the full height H, while 3 and 4 span only BQH1. Each pair
                // becomes one lofted solid.
                ulong[] ids1 = { id1, id2 };
                ulong[] ids2 = { id3, id4 };
                ulong idLoftSolid1 = CCreateObject.LoftSolid(ref ids1[0], ids1.Length);      //放样
                ulong idLoftSolid2 = CCreateObject.LoftSolid(ref ids2[0], ids2.Length);
                ulong[] ids = { idLoftSolid1, idLoftSolid2 };
                ulong idBoolUnion = CCreateObject.BoolUnion(ref ids[0], ids.Length); //二者求并
                // The outlines are removed only after lofting and the union, because both
                // operations read them.
                CCreateObject.ObjectDelete(id1);
                CCreateObject.ObjectDelete(id2);
                CCreateObject.ObjectDelete(id3);
                CCreateObject.ObjectDelete(id4);

                //把真实图板旋转到z轴正方向,图板目标角度
                CCreateObject.ObjectTransform_Z(idBoolUnion, ad);

                //平移到正确的位置，墙座中心点
                CCreateObject.ObjectMove(idBoolUnion, new Point(0, 0, 0), new Point(x, y, z));

                //写入Tag
                foreach (var p in s)
                    Tools.AddXData(idBoolUnion, p.Key, p.Value);
                // Numbers are stored as text, after all string entries.
                foreach (var p in d)
                    Tools.AddXData(idBoolUnion, p.Key, p.Value.ToString());

                // A missing "color" key throws. Otherwise the string must be a color name or form
                // that WebColorConverter parses.
                Color color = (Color)new WebColorConverter().ConvertFromString(s["color"]);

                //设置颜色
                Tools.SetObjectColor(idBoolUnion, color.R, color.G, color.B);
            });
        }
        }
    }
