/*
 * Names the four shapes that PrimitivePlusMeshes keys its cached meshes by.
 */
namespace PrimitivePlus
{
    public enum PrimitivePlusType
    {
        Cube,
        Sphere,
        Heart,
        Cone
    }
}
