/*
 * Checks PrimitivePlus shapes built by CreatePrimitivePlus: the cube's name, mesh, Standard
 * material, box collider and material helper, the collider chosen for a sphere, a heart and a
 * cone, and how SetNewMaterial and SetSharedMaterial change the renderer's shared material.
 */
using PrimitivePlus;
using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PrimitivePlusTests
{
    [Fact]
    public void EachShapeGetsItsMeshMaterialAndCollider()
    {
        GameObject cube = PrimitivePlusObject.CreatePrimitivePlus(PrimitivePlusType.Cube);
        Assert.Equal("Cube", cube.name);
        Assert.Equal("Cube", cube.GetComponent<MeshFilter>().sharedMesh.name);
        Assert.Equal("Standard", cube.GetComponent<MeshRenderer>().sharedMaterial.shader.name);
        Assert.NotNull(cube.GetComponent<BoxCollider>());
        Assert.NotNull(cube.GetComponent<PrimitivePlusMaterial>());
        // Sphere and heart both get sphere colliders; the cone gets a mesh collider and no box.
        Assert.NotNull(PrimitivePlusObject.CreatePrimitivePlus(PrimitivePlusType.Sphere).GetComponent<SphereCollider>());
        Assert.NotNull(PrimitivePlusObject.CreatePrimitivePlus(PrimitivePlusType.Heart).GetComponent<SphereCollider>());
        GameObject cone = PrimitivePlusObject.CreatePrimitivePlus(PrimitivePlusType.Cone);
        Assert.NotNull(cone.GetComponent<MeshCollider>());
        Assert.Null(cone.GetComponent<BoxCollider>());
    }

    [Fact]
    public void NewMaterialIsItsOwnCopyAndSharedMaterialIsKeptAsItIs()
    {
        GameObject first = PrimitivePlusObject.CreatePrimitivePlus(PrimitivePlusType.Cube);
        GameObject second = PrimitivePlusObject.CreatePrimitivePlus(PrimitivePlusType.Cube);
        MeshRenderer renderer = first.GetComponent<MeshRenderer>();
        Material original = renderer.sharedMaterial;
        // The colour is set on the original so the copy can be seen to keep it.
        original.color = Color.red;

        first.GetComponent<PrimitivePlusMaterial>().SetNewMaterial();
        // SetNewMaterial gives the renderer its own copy, named New Material, with the original's
        // red.
        Assert.NotSame(original, renderer.sharedMaterial);
        Assert.Equal("New Material", renderer.sharedMaterial.name);
        Assert.Equal(Color.red.r, renderer.sharedMaterial.color.r);

        Material shared = new Material(Shader.Find("Standard"));
        first.GetComponent<PrimitivePlusMaterial>().SetSharedMaterial(shared);
        second.GetComponent<PrimitivePlusMaterial>().SetSharedMaterial(shared);
        // One material passed to two objects ends up as the same instance on both renderers.
        Assert.Same(shared, renderer.sharedMaterial);
        Assert.Same(shared, second.GetComponent<MeshRenderer>().sharedMaterial);
    }
}
