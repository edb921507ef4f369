using System.Collections.Generic;
using UnityEngine;

namespace PrimitivePlus
{
    public static class PrimitivePlusMeshes
    {
        private static readonly Dictionary<PrimitivePlusType, Mesh> m_Meshes = new Dictionary<PrimitivePlusType, Mesh>();

        /// <summary>
        /// One mesh per type, made on first use and reused after. The shapes are art, so each is a
        /// blank placeholder.
        /// </summary>
        public static Mesh GetMeshType(PrimitivePlusType type)
        {
            Mesh mesh;
            if (!m_Meshes.TryGetValue(type, out mesh))
            {
                mesh = new Mesh();
                m_Meshes[type] = mesh;
            }
            return mesh;
        }
    }
}
