// Stand-in for SlimDX's math types (Vector3, Matrix, Color4, Result), written for VirtualHaunt from
// its calls. The math is real, with Direct3D's conventions: row vectors (v * M), left-handed,
// yaw about Y, pitch about X, roll about Z.
using System;

namespace SlimDX
{
    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3 operator *(Vector3 v, float s) { return new Vector3(v.X * s, v.Y * s, v.Z * s); }

        public static float Dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static Vector3 Normalize(Vector3 v)
        {
            float length = (float)Math.Sqrt(Dot(v, v));
            return length == 0f ? v : v * (1f / length);
        }

        /// <summary>Transforms the point (w = 1) by the matrix and projects the result back to w = 1.</summary>
        public static Vector3 TransformCoordinate(Vector3 v, Matrix m)
        {
            float w = v.X * m.M14 + v.Y * m.M24 + v.Z * m.M34 + m.M44;
            return new Vector3(
                (v.X * m.M11 + v.Y * m.M21 + v.Z * m.M31 + m.M41) / w,
                (v.X * m.M12 + v.Y * m.M22 + v.Z * m.M32 + m.M42) / w,
                (v.X * m.M13 + v.Y * m.M23 + v.Z * m.M33 + m.M43) / w);
        }

        public override string ToString() { return string.Format("X:{0} Y:{1} Z:{2}", X, Y, Z); }
    }

    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        public static Matrix Identity
        {
            get { return new Matrix { M11 = 1f, M22 = 1f, M33 = 1f, M44 = 1f }; }
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            float[] x = a.ToArray(), y = b.ToArray(), r = new float[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++) r[i * 4 + j] += x[i * 4 + k] * y[k * 4 + j];
            return FromArray(r);
        }

        public static Matrix Scaling(float x, float y, float z)
        {
            return new Matrix { M11 = x, M22 = y, M33 = z, M44 = 1f };
        }

        public static Matrix Translation(float x, float y, float z)
        {
            Matrix m = Identity;
            m.M41 = x; m.M42 = y; m.M43 = z;
            return m;
        }

        public static Matrix Translation(Vector3 v) { return Translation(v.X, v.Y, v.Z); }

        /// <summary>Rotates about a unit-length copy of the axis; a positive angle turns clockwise looking down the axis toward the origin.</summary>
        public static Matrix RotationAxis(Vector3 axis, float angle)
        {
            Vector3 n = Vector3.Normalize(axis);
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle), t = 1f - c;
            Matrix m = Identity;
            m.M11 = t * n.X * n.X + c; m.M12 = t * n.X * n.Y + s * n.Z; m.M13 = t * n.X * n.Z - s * n.Y;
            m.M21 = t * n.X * n.Y - s * n.Z; m.M22 = t * n.Y * n.Y + c; m.M23 = t * n.Y * n.Z + s * n.X;
            m.M31 = t * n.X * n.Z + s * n.Y; m.M32 = t * n.Y * n.Z - s * n.X; m.M33 = t * n.Z * n.Z + c;
            return m;
        }

        /// <summary>Roll (Z) first, then pitch (X), then yaw (Y).</summary>
        public static Matrix RotationYawPitchRoll(float yaw, float pitch, float roll)
        {
            return RotationAxis(new Vector3(0, 0, 1), roll) * RotationAxis(new Vector3(1, 0, 0), pitch) * RotationAxis(new Vector3(0, 1, 0), yaw);
        }

        public static Matrix PerspectiveFovLH(float fov, float aspect, float znear, float zfar)
        {
            float yScale = 1f / (float)Math.Tan(fov / 2f);
            return new Matrix
            {
                M11 = yScale / aspect, M22 = yScale,
                M33 = zfar / (zfar - znear), M34 = 1f,
                M43 = -znear * zfar / (zfar - znear)
            };
        }

        float[] ToArray()
        {
            return new[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        }

        static Matrix FromArray(float[] r)
        {
            return new Matrix
            {
                M11 = r[0], M12 = r[1], M13 = r[2], M14 = r[3], M21 = r[4], M22 = r[5], M23 = r[6], M24 = r[7],
                M31 = r[8], M32 = r[9], M33 = r[10], M34 = r[11], M41 = r[12], M42 = r[13], M43 = r[14], M44 = r[15]
            };
        }
    }

    /// <summary>A colour as four floats from 0 to 1.</summary>
    public struct Color4
    {
        public float Alpha, Red, Green, Blue;

        public Color4(float alpha, float red, float green, float blue) { Alpha = alpha; Red = red; Green = green; Blue = blue; }

        public static implicit operator Color4(System.Drawing.Color c)
        {
            return new Color4(c.A / 255f, c.R / 255f, c.G / 255f, c.B / 255f);
        }
    }

    public struct Result
    {
        readonly int _code;
        readonly string _name;

        internal Result(int code, string name) { _code = code; _name = name; }

        public bool IsSuccess { get { return _code >= 0; } }

        public static Result Success { get { return new Result(0, "S_OK"); } }

        public static bool operator ==(Result a, Result b) { return a._code == b._code; }
        public static bool operator !=(Result a, Result b) { return a._code != b._code; }
        public override bool Equals(object obj) { return obj is Result && this == (Result)obj; }
        public override int GetHashCode() { return _code; }
        public override string ToString() { return _name ?? "S_OK"; }
    }

    public static class ResultCode
    {
        public static readonly Result DeviceLost = new Result(unchecked((int)0x88760868), "D3DERR_DEVICELOST");
        public static readonly Result DeviceNotReset = new Result(unchecked((int)0x88760869), "D3DERR_DEVICENOTRESET");
        public static readonly Result DriverInternalError = new Result(unchecked((int)0x88760827), "D3DERR_DRIVERINTERNALERROR");
    }
}
