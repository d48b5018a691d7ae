/*
 * Combines the meshes of the listed MeshFilters, or of all MeshFilters in the children when the
 * list is empty, into one mesh drawn by a SkinnedMeshRenderer on this object. Each source
 * transform becomes a bone with an identity bind pose, and every vertex is fully weighted to its
 * source bone, so each part is placed by its source transform. A first pass sizes the arrays, a
 * second pass copies the data at running offsets, and the source renderers are disabled.
 */
using UnityEngine;

public class MeshMerger : MonoBehaviour
{
    public MeshFilter[] meshFilters;
    public Material material;

    void Start()
    {
        if (meshFilters.Length == 0)
        {
            Component[] originalMeshes = GetComponentsInChildren(typeof(MeshFilter));
            meshFilters = new MeshFilter[originalMeshes.Length];
            int i = 0;
            foreach (Component c in originalMeshes)
            {
                meshFilters[i++] = (MeshFilter)c;
            }
        }

        int verts = 0;
        int normals = 0;
        int tris = 0;
        int uvs = 0;

        foreach (MeshFilter mf in meshFilters)
        {
            verts += mf.mesh.vertices.Length;
            normals += mf.mesh.normals.Length;
            tris += mf.mesh.triangles.Length;
            uvs += mf.mesh.uv.Length;
            // With no material set, the first source object's material is used for the whole
            // merged mesh.
            if (material == null)
            {
                material = mf.gameObject.renderer.material;
            }
        }

        Vector3[] newVerts = new Vector3[verts];
        Vector3[] newNormals = new Vector3[normals];

        Transform[] bones = new Transform[meshFilters.Length];
        Matrix4x4[] poses = new Matrix4x4[meshFilters.Length];
        BoneWeight[] weights = new BoneWeight[verts];
        int[] newTriangles = new int[tris];
        Vector2[] newUVs = new Vector2[uvs];

        int meshOffset = 0;
        int normalOffset = 0;
        int triangleIndex = 0;
        int uvOffsetCount = 0;
        int trans = 0;

        foreach (MeshFilter mf in meshFilters)
        {
            foreach (int i in mf.mesh.triangles)
            {
                // Triangle indices are shifted by the number of vertices already copied. If the
                // first mesh has 24 vertices, index 0 of the second mesh becomes 24.
                newTriangles[triangleIndex++] = i + meshOffset;
            }

            bones[trans] = mf.transform;
            poses[trans] = Matrix4x4.identity;

            foreach (Vector3 v in mf.mesh.vertices)
            {
                // Each vertex gets its full weight on the bone whose index matches its source
                // filter.
                weights[meshOffset].weight0 = 1f;
                weights[meshOffset].boneIndex0 = trans;
                newVerts[meshOffset++] = v;
            }

            foreach (Vector3 n in mf.mesh.normals)
            {
                newNormals[normalOffset++] = n;
            }

            foreach (Vector2 u in mf.mesh.uv)
            {
                newUVs[uvOffsetCount++] = u;
            }

            trans++;

            MeshRenderer r = (MeshRenderer)mf.gameObject.GetComponent(typeof(MeshRenderer));
            // Sources are hidden rather than removed, because their transforms still act as bones.
            if (r) { r.enabled = false; }
        }

        Debug.Log(newVerts.Length);

        Mesh newMesh = new Mesh();
        newMesh.name = gameObject.name;

        newMesh.vertices = newVerts;
        newMesh.normals = newNormals;
        newMesh.boneWeights = weights;
        newMesh.uv = newUVs;
        newMesh.triangles = newTriangles;
        newMesh.bindposes = poses;

        MeshFilter filter = gameObject.GetComponent<MeshFilter>();
        if (filter == null)
        {
            filter = gameObject.AddComponent<MeshFilter>();
        }
        SkinnedMeshRenderer renderer = gameObject.AddComponent<SkinnedMeshRenderer>();

        filter.mesh = newMesh;
        renderer.sharedMesh = newMesh;
        renderer.bones = bones;
        renderer.material = material;
    }
}
