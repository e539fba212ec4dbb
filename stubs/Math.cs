// Stand-in for the Managed DirectX 9 math types (Microsoft.DirectX), which no registry serves and
// which cannot run under Mono. Only the members that the program calls, computed as Direct3D
// defines them: row vectors, left-handed matrices.
using System;
using Microsoft.DirectX.Direct3D;

namespace Microsoft.DirectX
{
    public class DirectXException : Exception
    {
        public DirectXException(string message) : base(message) { }
    }

    public struct Vector2
    {
        public float X, Y;

        public Vector2(float x, float y) { X = x; Y = y; }

        public float Length() { return (float)Math.Sqrt(X * X + Y * Y); }

        public void Normalize() { this = Normalize(this); }

        /// <summary>A zero vector stays zero, as in D3DX.</summary>
        public static Vector2 Normalize(Vector2 v)
        {
            float l = v.Length();
            return l == 0 ? v : v * (1 / l);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.X - b.X, a.Y - b.Y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.X, -a.Y); }
        public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.X * f, a.Y * f); }
        public static bool operator ==(Vector2 a, Vector2 b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector2 && (Vector2)o == this; }
        public override int GetHashCode() { return X.GetHashCode() ^ Y.GetHashCode(); }
    }

    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        public float Length() { return (float)Math.Sqrt(Dot(this, this)); }

        public void Normalize() { this = Normalize(this); }

        public static Vector3 Normalize(Vector3 v)
        {
            float l = v.Length();
            return l == 0 ? v : v * (1 / l);
        }

        public static float Dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static Vector3 TransformNormal(Vector3 v, Matrix m)
        {
            return new Vector3(
                v.X * m.M11 + v.Y * m.M21 + v.Z * m.M31,
                v.X * m.M12 + v.Y * m.M22 + v.Z * m.M32,
                v.X * m.M13 + v.Y * m.M23 + v.Z * m.M33);
        }

        static Vector3 TransformCoordinate(Vector3 v, Matrix m)
        {
            float w = v.X * m.M14 + v.Y * m.M24 + v.Z * m.M34 + m.M44;
            return new Vector3(
                v.X * m.M11 + v.Y * m.M21 + v.Z * m.M31 + m.M41,
                v.X * m.M12 + v.Y * m.M22 + v.Z * m.M32 + m.M42,
                v.X * m.M13 + v.Y * m.M23 + v.Z * m.M33 + m.M43) * (1 / w);
        }

        /// <summary>Object space to viewport pixels (x right, y down) and depth MinZ..MaxZ.</summary>
        public static Vector3 Project(Vector3 v, Viewport vp, Matrix proj, Matrix view, Matrix world)
        {
            Vector3 c = TransformCoordinate(v, world * view * proj);
            return new Vector3(vp.X + (1 + c.X) * vp.Width / 2, vp.Y + (1 - c.Y) * vp.Height / 2,
                vp.MinZ + c.Z * (vp.MaxZ - vp.MinZ));
        }

        public static Vector3 Unproject(Vector3 v, Viewport vp, Matrix proj, Matrix view, Matrix world)
        {
            Vector3 c = new Vector3(2 * (v.X - vp.X) / vp.Width - 1, 1 - 2 * (v.Y - vp.Y) / vp.Height,
                (v.Z - vp.MinZ) / (vp.MaxZ - vp.MinZ));
            return TransformCoordinate(c, Matrix.Invert(world * view * proj));
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.X * f, a.Y * f, a.Z * f); }
        public static Vector3 operator *(float f, Vector3 a) { return a * f; }
    }

    public struct Vector4
    {
        public float X, Y, Z, W;

        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
    }

    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        public static Matrix Identity
        {
            get { Matrix m = new Matrix(); m.M11 = m.M22 = m.M33 = m.M44 = 1; return m; }
        }

        float[] ToArray()
        {
            return new float[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        }

        static Matrix FromArray(float[] a)
        {
            Matrix m;
            m.M11 = a[0]; m.M12 = a[1]; m.M13 = a[2]; m.M14 = a[3];
            m.M21 = a[4]; m.M22 = a[5]; m.M23 = a[6]; m.M24 = a[7];
            m.M31 = a[8]; m.M32 = a[9]; m.M33 = a[10]; m.M34 = a[11];
            m.M41 = a[12]; m.M42 = a[13]; m.M43 = a[14]; m.M44 = a[15];
            return m;
        }

        public static Matrix Multiply(Matrix left, Matrix right)
        {
            float[] a = left.ToArray(), b = right.ToArray(), r = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i * 4 + j] += a[i * 4 + k] * b[k * 4 + j];
            return FromArray(r);
        }

        public static Matrix operator *(Matrix left, Matrix right) { return Multiply(left, right); }

        /// <summary>Gauss-Jordan elimination with partial pivoting.</summary>
        public static Matrix Invert(Matrix m)
        {
            float[] a = m.ToArray(), r = Identity.ToArray();
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int i = c + 1; i < 4; i++)
                    if (Math.Abs(a[i * 4 + c]) > Math.Abs(a[p * 4 + c])) p = i;
                if (a[p * 4 + c] == 0)
                    throw new DirectXException("Matrix is singular.");
                for (int j = 0; j < 4; j++)
                {
                    float t = a[c * 4 + j]; a[c * 4 + j] = a[p * 4 + j]; a[p * 4 + j] = t;
                    t = r[c * 4 + j]; r[c * 4 + j] = r[p * 4 + j]; r[p * 4 + j] = t;
                }
                float d = a[c * 4 + c];
                for (int j = 0; j < 4; j++) { a[c * 4 + j] /= d; r[c * 4 + j] /= d; }
                for (int i = 0; i < 4; i++)
                {
                    float f = a[i * 4 + c];
                    if (i == c || f == 0) continue;
                    for (int j = 0; j < 4; j++) { a[i * 4 + j] -= f * a[c * 4 + j]; r[i * 4 + j] -= f * r[c * 4 + j]; }
                }
            }
            return FromArray(r);
        }

        /// <summary>v * result turns v by angle radians about axis, by the right-hand rule.</summary>
        public static Matrix RotationAxis(Vector3 axis, float angle)
        {
            Vector3 a = Vector3.Normalize(axis);
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle), t = 1 - c;
            Matrix m = Identity;
            m.M11 = t * a.X * a.X + c; m.M12 = t * a.X * a.Y + s * a.Z; m.M13 = t * a.X * a.Z - s * a.Y;
            m.M21 = t * a.X * a.Y - s * a.Z; m.M22 = t * a.Y * a.Y + c; m.M23 = t * a.Y * a.Z + s * a.X;
            m.M31 = t * a.X * a.Z + s * a.Y; m.M32 = t * a.Y * a.Z - s * a.X; m.M33 = t * a.Z * a.Z + c;
            return m;
        }

        public static Matrix RotationX(float angle) { return RotationAxis(new Vector3(1, 0, 0), angle); }

        public static Matrix RotationY(float angle) { return RotationAxis(new Vector3(0, 1, 0), angle); }

        public static Matrix Translation(float x, float y, float z)
        {
            Matrix m = Identity;
            m.M41 = x; m.M42 = y; m.M43 = z;
            return m;
        }

        public static Matrix Scaling(float x, float y, float z)
        {
            Matrix m = Identity;
            m.M11 = x; m.M22 = y; m.M33 = z;
            return m;
        }

        public static Matrix LookAtLH(Vector3 eye, Vector3 at, Vector3 up)
        {
            Vector3 z = Vector3.Normalize(at - eye);
            Vector3 x = Vector3.Normalize(Vector3.Cross(up, z));
            Vector3 y = Vector3.Cross(z, x);
            Matrix m = Identity;
            m.M11 = x.X; m.M12 = y.X; m.M13 = z.X;
            m.M21 = x.Y; m.M22 = y.Y; m.M23 = z.Y;
            m.M31 = x.Z; m.M32 = y.Z; m.M33 = z.Z;
            m.M41 = -Vector3.Dot(x, eye); m.M42 = -Vector3.Dot(y, eye); m.M43 = -Vector3.Dot(z, eye);
            return m;
        }

        public static Matrix OrthoLH(float width, float height, float zNear, float zFar)
        {
            Matrix m = Identity;
            m.M11 = 2 / width; m.M22 = 2 / height;
            m.M33 = 1 / (zFar - zNear); m.M43 = zNear / (zNear - zFar);
            return m;
        }
    }

    public struct Plane
    {
        public float A, B, C, D;

        public Plane(float a, float b, float c, float d) { A = a; B = b; C = c; D = d; }

        /// <summary>Where the line through p1 and p2 meets the plane; NaN or infinite when parallel.</summary>
        public static Vector3 IntersectLine(Plane plane, Vector3 p1, Vector3 p2)
        {
            Vector3 n = new Vector3(plane.A, plane.B, plane.C);
            Vector3 dir = p2 - p1;
            float t = -(Vector3.Dot(n, p1) + plane.D) / Vector3.Dot(n, dir);
            return p1 + dir * t;
        }
    }
}
