/*
 * Builds a nine-slice rectangle mesh in code from a 4x4 grid of 16 vertices and 9 quads. The
 * border field places the inner grid lines in local units, while margin places them as UV
 * fractions. As a result, the corners keep their texture region while the edges and centre stretch
 * to width by height. Start builds the mesh once, and RefreshMesh can be called again after the
 * public fields change to rewrite the vertices, UVs and triangles in place.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class SlicedMesh : MonoBehaviour
{

    /// <summary>
    /// The mesh is cached so repeated refreshes reuse one Mesh object instead of allocating a new
    /// one each time.
    /// </summary>
    Mesh mesh;


    public float border = 0.1f;
    public float width = 1f;
    public float height = 1f;
    /// <summary>
    /// Margin is a UV fraction, and it needs to stay at or below 0.5 so that 1 - margin is not less
    /// than margin.
    /// </summary>
    public float margin = 0.4f;
    /// <summary>
    /// Pivot is a fraction of the size: with (0.5, 0.5), width 2 and height 1, the offset is (-1,
    /// -0.5, 0), which centres the mesh on the object.
    /// </summary>
    public Vector2 pivot = Vector2.zero;


    void Start()
    {
        RefreshMesh();
    }


    public void RefreshMesh()
    {

        if (mesh == null) {
            mesh = new Mesh();
            mesh.name = "GeneratedSlicedMesh";
        }
        GetComponent<MeshFilter>().mesh = mesh;


        Vector3 offset = Vector3.zero;

        // If either size is zero, the pivot is ignored and the mesh starts at the origin.
        if (width != 0 && height != 0) {
            offset = new Vector3(-pivot.x*width, -pivot.y*height, 0);    
        }
    


        //we need 16 vertices in this mesh - positions and uv coords
        mesh.vertices = new Vector3[] {
            new Vector3(0, 0, 0)+offset,
            new Vector3(border, 0, 0)+offset,
            new Vector3(width - border, 0, 0)+offset,
            new Vector3(width, 0, 0)+offset,

            new Vector3(0,border, 0)+offset,
            new Vector3(border,border, 0)+offset,
            new Vector3(width - border,border, 0)+offset,
            new Vector3(width,border, 0)+offset,

            new Vector3(0,height - border, 0)+offset,
            new Vector3(border,height - border, 0)+offset,
            new Vector3(width - border,height - border, 0)+offset,
            new Vector3(width,height - border, 0)+offset,

            new Vector3(0,height, 0)+offset,
            new Vector3(border,height, 0)+offset,
            new Vector3(width - border,height, 0)+offset,
            new Vector3(width,height, 0)+offset



        };
        // UV i matches vertex i: row i / 4 and column i % 4 of the same grid, for example vertex 5
        // at (border, border) gets (margin, margin).
        mesh.uv = new Vector2[] {
            new Vector2(0,0),
            new Vector2(margin,0),
            new Vector2(1 - margin,0),
            new Vector2(1,0),

            new Vector2(0,margin),
            new Vector2(margin,margin),
            new Vector2(1 - margin,margin),
            new Vector2(1,margin),

            new Vector2(0,1 - margin),
            new Vector2(margin,1 - margin),
            new Vector2(1 - margin,1 - margin),
            new Vector2(1,1 - margin),

            new Vector2(0,1),
            new Vector2(margin,1),
            new Vector2(1 - margin,1),
            new Vector2(1,1)


        };

        //9 quads, made with 2 triangles each, makes 18 triangles, so our tris array
        //stores 54 entries, three per triangle, each of them an index pointing to a vertex
        mesh.triangles = new int[] {

            0,4,5,
            0,5,1,
            1,5,6,
            1,6,2,
            2,6,7,
            2,7,3,

            4,8,9,
            4,9,5,
            5,9,10,
            5,10,6,
            6,10,11,
            6,11,7,

            8,12,13,
            8,13,9,
            9,13,14,
            9,14,10,
            10,14,15,
            10,15,11



        };

        // Bounds must be recalculated after the vertices change, or culling would use the old
        // size. The normals come from the triangles, which all lie in the z = 0 plane.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
    }


}
