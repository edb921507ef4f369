/*
 * Keeps a reference to its object's MeshRenderer and replaces that renderer's shared material on
 * request. Because of ExecuteInEditMode, Awake also runs in the editor, so these methods can be
 * called there.
 */
using UnityEngine;

namespace PrimitivePlus
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(MeshRenderer))]
    public class PrimitivePlusMaterial : MonoBehaviour
    {
        private MeshRenderer m_Renderer = null;
        private Material m_Material = null;

        //===============================================================================
        private void Awake()
        {
            m_Renderer = GetComponent<MeshRenderer>();
        }

        private void OnDestroy()
        {
            m_Material = null;
            m_Renderer = null;
        }

        //===============================================================================
        public void SetNewMaterial()
        {
            // Copying the current shared material means later edits to m_Material leave other
            // renderers that use the original unchanged. It needs Awake to have set m_Renderer
            // first.
            m_Material = new Material(m_Renderer.sharedMaterial);
            m_Renderer.sharedMaterial = m_Material;
            m_Material.name = "New Material";
        }

        public void SetSharedMaterial(Material material)
        {
            m_Material = material;
            m_Renderer.sharedMaterial = m_Material;
        }
    }

}
