using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace EvklidFunctions
{
    /// <summary>
    /// A point, or a shift, of the Euclidean plane.
    /// </summary>
    public class Vector : IFormattable
    {
        public double x;
        public double y;

        public Vector()
        {
        }

        public Vector(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public Vector(Vector3 v) : this(v.x, v.y)
        {
        }

        // Lets a camera offset be added to a Vector, as DrawerEvklid.DrawRay does.
        public static implicit operator Vector(Vector3 v)
        {
            return new Vector(v);
        }

        public Vector3 ToVector3()
        {
            return new Vector3((float)x, (float)y, 0f);
        }

        public static Vector operator +(Vector a, Vector b)
        {
            return new Vector(a.x + b.x, a.y + b.y);
        }

        public static Vector operator -(Vector a, Vector b)
        {
            return new Vector(a.x - b.x, a.y - b.y);
        }

        public static Vector operator *(Vector a, double k)
        {
            return new Vector(a.x * k, a.y * k);
        }

        public static Vector operator /(Vector a, double k)
        {
            return new Vector(a.x / k, a.y / k);
        }

        public double Dot(Vector other)
        {
            return x * other.x + y * other.y;
        }

        public double Length()
        {
            return Math.Sqrt(Dot(this));
        }

        public override string ToString()
        {
            return ToString(null, CultureInfo.InvariantCulture);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            return $"({x.ToString(format, provider)}, {y.ToString(format, provider)})";
        }
    }

    /// <summary>
    /// A figure that Intersector can meet with another.
    /// </summary>
    public abstract class EvklidObject
    {
        // The whole line or circle that the figure lies on.
        internal abstract EvklidObject Carrier();

        // Whether a point of the carrier lies on the figure itself.
        internal virtual bool Holds(Vector p)
        {
            return true;
        }
    }

    /// <summary>
    /// The whole straight line through two points.
    /// </summary>
    public class Line : EvklidObject
    {
        // The boundary of the upper half-plane, y = 0.
        public static readonly Line Base = new Line(new Vector(0, 0), new Vector(1, 0));
        internal Vector point;
        internal Vector direction;

        public Line(Vector point1, Vector point2)
        {
            point = point1;
            direction = point2 - point1;
        }

        public Line GetPerpendicular(Vector p)
        {
            return new Line(p, p + new Vector(-direction.y, direction.x));
        }

        public Line GetParalelLine(Vector p)
        {
            return new Line(p, p + direction);
        }

        internal override EvklidObject Carrier()
        {
            return this;
        }

        public override string ToString()
        {
            return $"line through {point} and {point + direction}";
        }
    }

    public class Section : EvklidObject
    {
        private Vector start;
        private Vector end;

        public Section(Vector start, Vector end)
        {
            this.start = start;
            this.end = end;
        }

        public double Size()
        {
            return (end - start).Length();
        }

        public Line GetMiddlePerpendicular()
        {
            return ((Line)this).GetPerpendicular((start + end) / 2);
        }

        public static explicit operator Line(Section section)
        {
            return new Line(section.start, section.end);
        }

        internal override EvklidObject Carrier()
        {
            return (Line)this;
        }

        internal override bool Holds(Vector p)
        {
            double along = (p - start).Dot(end - start) / Size();
            return along >= -Intersector.Eps && along <= Size() + Intersector.Eps;
        }
    }

    /// <summary>
    /// The half-line from start through the second point.
    /// </summary>
    public class Ray : EvklidObject
    {
        private Vector start;
        private Vector through;

        public Ray(Vector start, Vector through)
        {
            this.start = start;
            this.through = through;
        }

        internal override EvklidObject Carrier()
        {
            return new Line(start, through);
        }

        internal override bool Holds(Vector p)
        {
            return (p - start).Dot(through - start) / (through - start).Length() >= -Intersector.Eps;
        }
    }

    public class Circle : EvklidObject
    {
        public double x;
        public double y;
        public double r;

        public Circle(Vector center, Vector pointOnIt) : this(center, (pointOnIt - center).Length())
        {
        }

        public Circle(Vector center, double r)
        {
            x = center.x;
            y = center.y;
            this.r = r;
        }

        internal Vector Center()
        {
            return new Vector(x, y);
        }

        /// <summary>
        /// The tangents through p: one when p is on the circle, two when outside, none inside.
        /// </summary>
        public Line[] GetTangentLines(Vector p)
        {
            Vector toP = p - Center();
            double d = toP.Length();
            if (Math.Abs(d - r) < Intersector.Eps)
            {
                return new Line[] { new Line(Center(), p).GetPerpendicular(p) };
            }
            if (d < r)
            {
                return new Line[0];
            }
            // Seen from the centre, the touching points lie acos(r / d) either side of p.
            double angle = Math.Atan2(toP.y, toP.x);
            double turn = Math.Acos(r / d);
            Line[] result = new Line[2];
            for (int i = 0; i < 2; i++)
            {
                double a = angle + (i == 0 ? turn : -turn);
                result[i] = new Line(p, Center() + new Vector(Math.Cos(a), Math.Sin(a)) * r);
            }
            return result;
        }

        internal override EvklidObject Carrier()
        {
            return this;
        }
    }

    /// <summary>
    /// The part of the circle about center through from, swept counter-clockwise from the
    /// direction of from to the direction of to; equal directions give the whole circle, as
    /// DrawerEvklid.DrawArc draws it.
    /// </summary>
    public class Arc : EvklidObject
    {
        private Circle circle;
        private double from;
        private double sweep;

        public Arc(Vector center, Vector from, Vector to)
        {
            circle = new Circle(center, from);
            this.from = Math.Atan2(from.y - center.y, from.x - center.x);
            sweep = Math.Atan2(to.y - center.y, to.x - center.x) - this.from;
            if (sweep <= 0)
            {
                sweep += 2 * Math.PI;
            }
        }

        internal override EvklidObject Carrier()
        {
            return circle;
        }

        internal override bool Holds(Vector p)
        {
            double turn = Math.Atan2(p.y - circle.y, p.x - circle.x) - from;
            if (turn < 0)
            {
                turn += 2 * Math.PI;
            }
            double slack = Intersector.Eps / circle.r;
            return turn <= sweep + slack || turn >= 2 * Math.PI - slack;
        }
    }

    public static class Intersector
    {
        // The tolerance of DrawerEvklid.IsSmall.
        internal const double Eps = 1e-4;

        /// <summary>
        /// The points where the two figures' lines or circles meet and that lie on both figures,
        /// ordered by x, then y, whichever figure comes first.
        /// </summary>
        public static Vector[] Intersect(EvklidObject a, EvklidObject b)
        {
            List<Vector> result = new List<Vector>();
            foreach (Vector p in Meet(a.Carrier(), b.Carrier()))
            {
                if (a.Holds(p) && b.Holds(p))
                {
                    result.Add(p);
                }
            }
            result.Sort((p, q) => Math.Abs(p.x - q.x) > 1e-9 ? p.x.CompareTo(q.x) : p.y.CompareTo(q.y));
            return result.ToArray();
        }

        private static Vector[] Meet(EvklidObject a, EvklidObject b)
        {
            if (a is Line && b is Line)
            {
                return Meet((Line)a, (Line)b);
            }
            if (a is Line)
            {
                return Meet((Line)a, (Circle)b);
            }
            if (b is Line)
            {
                return Meet((Line)b, (Circle)a);
            }
            return Meet((Circle)a, (Circle)b);
        }

        private static Vector[] Meet(Line a, Line b)
        {
            double cross = a.direction.x * b.direction.y - a.direction.y * b.direction.x;
            // Parallel lines, the same line among them, give no point.
            if (Math.Abs(cross) < 1e-12 * a.direction.Length() * b.direction.Length())
            {
                return new Vector[0];
            }
            Vector between = b.point - a.point;
            double t = (between.x * b.direction.y - between.y * b.direction.x) / cross;
            return new Vector[] { a.point + a.direction * t };
        }

        private static Vector[] Meet(Line line, Circle circle)
        {
            Vector unit = line.direction / line.direction.Length();
            Vector foot = line.point + unit * (circle.Center() - line.point).Dot(unit);
            double distance = (circle.Center() - foot).Length();
            if (Math.Abs(distance - circle.r) < Eps)
            {
                return new Vector[] { foot };
            }
            if (distance > circle.r)
            {
                return new Vector[0];
            }
            double half = Math.Sqrt(circle.r * circle.r - distance * distance);
            return new Vector[] { foot - unit * half, foot + unit * half };
        }

        private static Vector[] Meet(Circle a, Circle b)
        {
            Vector between = b.Center() - a.Center();
            double d2 = between.Dot(between);
            // Equal or concentric circles give no point.
            if (d2 < 1e-24)
            {
                return new Vector[0];
            }
            // The common points lie on the radical line, square to the line of centres.
            Vector foot = a.Center() + between * ((d2 + a.r * a.r - b.r * b.r) / (2 * d2));
            return Meet(new Line(a.Center(), b.Center()).GetPerpendicular(foot), a);
        }
    }
}
