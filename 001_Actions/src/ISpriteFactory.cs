/*
 * Service contract that builds sprite GameObjects from a mesh, a material and a UV rectangle, and
 * converts texture pixel positions and sizes to UV units.
 */
using UnityEngine;

public interface ISpriteFactory : IService
{
    GameObject CreateSprite (string name, Mesh mesh, Material material, Vector2 uv, Vector2 uvSize, Vector2 size, bool addCollider);

    Vector2 PixelCoordToUVCoord (Vector2 xy, Texture t);
    Vector2 PixelCoordToUVCoord (float x, float y, Texture t);

    Vector2 PixelSpaceToUVSpace (Vector2 xy, Texture t);
    Vector2 PixelSpaceToUVSpace (float x, float y, Texture t);
}
