/*
 * Builds textured quads. CreateSprite makes a GameObject that renders the given mesh and material,
 * and sets the mesh's first four UVs to a pixel rectangle of the material's main texture. Pixel
 * coordinates count from the texture's top-left, and the helpers divide by the texture size and
 * flip y to reach Unity's bottom-left UV space.
 */
using UnityEngine;

public class SpriteFactory : IService, ISpriteFactory
{
    public GameObject CreateSprite(string name, Mesh mesh, Material material,
        Vector2 uv, Vector2 uvSize, Vector2 size, bool addCollider)
    {
        GameObject go = new GameObject(name);
        MeshFilter meshFilter = go.AddComponent<MeshFilter>();
        MeshRenderer mr = go.AddComponent<MeshRenderer>();
        mr.castShadows = false;
        mr.receiveShadows = false;
        mr.sharedMaterial = material;
        meshFilter.sharedMesh = mesh;

        // mesh.vertexCount must be at least 4, and the UVs are written into the shared mesh, so
        // every object using it shows the same rectangle.
        Vector2[] uvs = new Vector2[mesh.vertexCount];
        Texture texture = material.mainTexture;

        // Example: with a 256x128 texture, uv (0,0) and uvSize (64,32), vertices 0 to 3 get
        // (0,0.75), (0.25,0.75), (0,1) and (0.25,1).
        uvs[0] = PixelCoordToUVCoord(uv.x, uv.y + uvSize.y, texture);
        uvs[1] = PixelCoordToUVCoord(uv.x + uvSize.x, uv.y + uvSize.y, texture);
        uvs[2] = PixelCoordToUVCoord(uv.x, uv.y, texture);
        uvs[3] = PixelCoordToUVCoord(uv.x + uvSize.x, uv.y, texture);

        mesh.uv = uvs;

        if (addCollider)
        {
            go.AddComponent<BoxCollider>();
        }

        return go;
    }

    public Vector2 PixelCoordToUVCoord(Vector2 xy, Texture texture)
    {
        Vector2 uvcoord = PixelSpaceToUVSpace(xy, texture);
        // Example: pixel (64,32) on a 256x128 texture gives (0.25,0.25), which flips to
        // (0.25,0.75).
        uvcoord.y = 1f - uvcoord.y;
        return uvcoord;
    }

    public Vector2 PixelCoordToUVCoord(float x, float y, Texture texture)
    {
        return PixelCoordToUVCoord(new Vector2(x, y), texture);
    }

    public Vector2 PixelSpaceToUVSpace(Vector2 xy, Texture texture)
    {
        return new Vector2(xy.x / texture.width, xy.y / texture.height);
    }

    public Vector2 PixelSpaceToUVSpace(float x, float y, Texture texture)
    {
        return PixelSpaceToUVSpace(new Vector2(x, y), texture);
    }
}
