// Plain stand-in for the Unity engine: a 4x4 matrix for column vectors. m[row, column];
// the single index counts down the columns (index = row + column * 4), as in Unity.
using N = System.Numerics.Matrix4x4;

namespace UnityEngine
{
    public struct Matrix4x4
    {
        N n; // n[row, column] holds the element; the default is all zero, as in Unity

        Matrix4x4(N n) { this.n = n; }

        public float this[int row, int column] { get { return n[row, column]; } set { n[row, column] = value; } }
        public float this[int index] { get { return n[index % 4, index / 4]; } set { n[index % 4, index / 4] = value; } }

        public static Matrix4x4 identity { get { return new Matrix4x4(N.Identity); } }

        // Translation * rotation * scale.
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 c0 = q * new Vector3(s.x, 0, 0), c1 = q * new Vector3(0, s.y, 0), c2 = q * new Vector3(0, 0, s.z);
            Matrix4x4 m = identity;
            m.SetColumn(0, c0); m.SetColumn(1, c1); m.SetColumn(2, c2);
            m.SetColumn(3, new Vector4(pos.x, pos.y, pos.z, 1));
            return m;
        }

        // OpenGL style: view space looks down -Z, z = -near maps to NDC -1 and z = -far to +1.
        public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
        {
            float f = 1 / System.MathF.Tan(fov * Mathf.Deg2Rad / 2);
            Matrix4x4 m = new Matrix4x4();
            m[0, 0] = f / aspect;
            m[1, 1] = f;
            m[2, 2] = -(zFar + zNear) / (zFar - zNear);
            m[2, 3] = -2 * zFar * zNear / (zFar - zNear);
            m[3, 2] = -1;
            return m;
        }

        // All zero when the matrix cannot be inverted.
        public Matrix4x4 inverse { get { return N.Invert(n, out N r) ? new Matrix4x4(r) : new Matrix4x4(); } }

        public Vector4 GetRow(int i) { return new Vector4(n[i, 0], n[i, 1], n[i, 2], n[i, 3]); }
        public void SetColumn(int i, Vector4 v) { n[0, i] = v.x; n[1, i] = v.y; n[2, i] = v.z; n[3, i] = v.w; }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) { return new Matrix4x4(a.n * b.n); }
        public static Vector4 operator *(Matrix4x4 m, Vector4 v)
        {
            return new Vector4(Vector4.Dot(m.GetRow(0), v), Vector4.Dot(m.GetRow(1), v), Vector4.Dot(m.GetRow(2), v), Vector4.Dot(m.GetRow(3), v));
        }

        // With the projective divide by w.
        public Vector3 MultiplyPoint(Vector3 p)
        {
            Vector4 r = this * new Vector4(p.x, p.y, p.z, 1);
            return new Vector3(r.x, r.y, r.z) / r.w;
        }
        public Vector3 MultiplyVector(Vector3 v) { return this * new Vector4(v.x, v.y, v.z, 0); }
    }
}
