// Stand-in for Managed DirectX 9's Mesh (Microsoft.DirectX.Direct3D): a real triangle mesh in
// memory with 16-bit indices, which draws nothing but answers ray intersections.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.DirectX.Direct3D
{
    public struct IntersectInformation
    {
        public int FaceIndex;
        public float U, V;
    }

    public class Mesh
    {
        private readonly Vector3[] vertices;
        private readonly short[] indices;

        private Mesh(Vector3[] vertices, short[] indices)
        {
            this.vertices = vertices;
            this.indices = indices;
        }

        public int NumberVertices { get { return vertices.Length; } }
        public int NumberFaces { get { return indices.Length / 3; } }

        /// <summary>A sphere about the origin with its poles on the z axis.</summary>
        public static Mesh Sphere(Device device, float radius, int slices, int stacks)
        {
            Vector3[] v = new Vector3[2 + (stacks - 1) * slices];
            v[0] = new Vector3(0, 0, radius);
            v[v.Length - 1] = new Vector3(0, 0, -radius);
            for (int i = 1; i < stacks; i++)
                for (int j = 0; j < slices; j++)
                {
                    double theta = Math.PI * i / stacks, phi = 2 * Math.PI * j / slices;
                    v[1 + (i - 1) * slices + j] = new Vector3((float)(radius * Math.Sin(theta) * Math.Cos(phi)),
                        (float)(radius * Math.Sin(theta) * Math.Sin(phi)), (float)(radius * Math.Cos(theta)));
                }
            short[] f = new short[6 * slices * (stacks - 1)];
            int n = 0;
            for (int j = 0; j < slices; j++)
            {
                int next = (j + 1) % slices, last = 1 + (stacks - 2) * slices;
                f[n++] = 0; f[n++] = (short)(1 + j); f[n++] = (short)(1 + next);
                f[n++] = (short)(v.Length - 1); f[n++] = (short)(last + next); f[n++] = (short)(last + j);
                for (int i = 1; i < stacks - 1; i++)
                {
                    int a = 1 + (i - 1) * slices, b = a + slices;
                    f[n++] = (short)(a + j); f[n++] = (short)(b + j); f[n++] = (short)(b + next);
                    f[n++] = (short)(a + j); f[n++] = (short)(b + next); f[n++] = (short)(a + next);
                }
            }
            return new Mesh(v, f);
        }

        /// <summary>The mesh holds positions only, so every clone is a copy of them.</summary>
        public Mesh Clone(MeshFlags options, VertexFormats vertexFormat, Device device)
        {
            return new Mesh((Vector3[])vertices.Clone(), (short[])indices.Clone());
        }

        public void DrawSubset(int attributeID) { }

        /// <summary>
        /// The nearest face that the ray meets, both sides counting; the hit point is
        /// (1-U-V)*p0 + U*p1 + V*p2 of the face's three vertices.
        /// </summary>
        public bool Intersect(Vector3 rayPos, Vector3 rayDir, out IntersectInformation closestHit)
        {
            closestHit = new IntersectInformation();
            float best = float.MaxValue;
            for (int face = 0; face < NumberFaces; face++)
            {
                Vector3 p0 = vertices[indices[face * 3]];
                Vector3 e1 = vertices[indices[face * 3 + 1]] - p0, e2 = vertices[indices[face * 3 + 2]] - p0;
                Vector3 pv = Vector3.Cross(rayDir, e2);
                float det = Vector3.Dot(e1, pv);
                if (det == 0) continue;
                Vector3 tv = rayPos - p0, qv = Vector3.Cross(tv, e1);
                float u = Vector3.Dot(tv, pv) / det, v = Vector3.Dot(rayDir, qv) / det, t = Vector3.Dot(e2, qv) / det;
                if (u < 0 || v < 0 || u + v > 1 || t < 0 || t >= best) continue;
                best = t;
                closestHit.FaceIndex = face;
                closestHit.U = u;
                closestHit.V = v;
            }
            return best != float.MaxValue;
        }

        public Array LockIndexBuffer(Type typeIndex, LockFlags flags, int[] ranks) { return Copy(indices, typeIndex, ranks[0]); }
        public Array LockVertexBuffer(Type typeVertex, LockFlags flags, int[] ranks) { return Copy(vertices, typeVertex, ranks[0]); }
        public void UnlockIndexBuffer() { }
        public void UnlockVertexBuffer() { }

        /// <summary>The buffer's bytes read back as count values of type.</summary>
        private static Array Copy(Array buffer, Type type, int count)
        {
            Array result = Array.CreateInstance(type, count);
            byte[] bytes = new byte[Math.Min(buffer.Length * Marshal.SizeOf(buffer.GetType().GetElementType()), count * Marshal.SizeOf(type))];
            GCHandle from = GCHandle.Alloc(buffer, GCHandleType.Pinned), to = GCHandle.Alloc(result, GCHandleType.Pinned);
            try
            {
                Marshal.Copy(from.AddrOfPinnedObject(), bytes, 0, bytes.Length);
                Marshal.Copy(bytes, 0, to.AddrOfPinnedObject(), bytes.Length);
            }
            finally
            {
                from.Free();
                to.Free();
            }
            return result;
        }
    }
}
