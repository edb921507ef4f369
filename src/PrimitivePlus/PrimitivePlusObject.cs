/*
 * Builds a new GameObject for a PrimitivePlusType, named after the enum member. It attaches the
 * mesh that PrimitivePlusMeshes.GetMeshType returns and a renderer with a fresh Standard-shader
 * material. It picks a collider by name or triangle count, and adds PrimitivePlusMaterial so the
 * material can be replaced later.
 */
using UnityEngine;

namespace PrimitivePlus
{
    public static class PrimitivePlusObject
    {
        public static GameObject CreatePrimitivePlus(PrimitivePlusType type)
        {

            string objectName = type.ToString();

            //======================================================================
            // GameObject
            GameObject newObject = new GameObject(objectName);
            //----------------------------------------------------------------------
            // MeshFilter
            MeshFilter filter = newObject.AddComponent<MeshFilter>();
            filter.sharedMesh = PrimitivePlusMeshes.GetMeshType(type);
            filter.sharedMesh.name = objectName;
            //----------------------------------------------------------------------
            // Material ( https://docs.unity3d.com/kr/current/Manual/shader-StandardShaderReference.html )
            Shader shader = Shader.Find("Standard");
            // Each call creates its own material, so objects built here do not share one.
            Material material = new Material(shader);
            //----------------------------------------------------------------------
            // Renderer
            MeshRenderer renderer = newObject.AddComponent<MeshRenderer>();
            renderer.sharedMaterial = material;
           
            //======================================================================
            // primitive collider
            if (objectName == "Cube")
            {
                newObject.AddComponent<BoxCollider>();
            }

            else if (objectName == "Sphere" || objectName == "Heart")
            {
                newObject.AddComponent<SphereCollider>();
            }

            else if (filter.sharedMesh.triangles.Length / 3 < 255)
            {
                newObject.AddComponent<MeshCollider>();
            }
            //======================================================================
            // primitive plus material
            newObject.AddComponent<PrimitivePlusMaterial>();


            return newObject;
        }


    }
}
