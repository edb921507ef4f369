/*
 * Checks looks that run by themselves: the rail lights' colour cycle, an effect that switches
 * itself off, the DontDestroy object kept across reloads, and pooled objects that reset each time
 * they are turned back on. Turning an object off and on again is how reuse from a pool is shown
 * here.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LooksTests
{
    [Fact]
    public void EffectsTurnThemselvesOffAfterTheirTimeAndRailLightsCycle()
    {
        GameManager gameManager = GameScene.Load();
        MeshRenderer[] lights = Object.FindObjectOfType<RailColorControl>()._renderer;
        // Rail lights start blue, turn red by 4.6 seconds and green 5 seconds after that, each
        // channel checked to one decimal.
        Assert.All(lights, light => Assert.True(light.material.color.b > 0.8f));
        Engine.Run(4.6f);
        Assert.All(lights, light => Assert.Equal(1, light.material.color.r, 1));
        Assert.All(lights, light => Assert.Equal(0, light.material.color.b, 1));
        Engine.Run(5);
        Assert.All(lights, light => Assert.Equal(1, light.material.color.g, 1));
        Assert.All(lights, light => Assert.Equal(0, light.material.color.r, 1));

        GameObject effect = gameManager.Ball().coinEffect;
        // Twice, so turning the effect on again restarts its timer: still on at 0.4 seconds, off
        // by 0.6.
        for (int i = 0; i < 2; i++)
        {
            effect.SetActive(true);
            Engine.Run(0.4f);
            Assert.True(effect.activeSelf);
            Engine.Run(0.2f);
            Assert.False(effect.activeSelf);
        }
    }

    [Fact]
    public void FirstDontDestroyIsKeptAcrossReloads()
    {
        GameScene.Load();
        DontDestroy first = DontDestroy.instance;
        GameScene.Load();
        // A reload keeps the first DontDestroy and leaves it active.
        Assert.Same(first, DontDestroy.instance);
        Assert.True(first.gameObject.activeInHierarchy);
    }

    [Fact]
    public void PooledRailsCoinsAndPinsResetWhenReused()
    {
        GameManager gameManager = Play.Launched();
        Engine.Run(5);
        float ball = gameManager.player.position.z;
        GameObject rail = GameManager.railBoxPool.First(r => r.activeSelf && r.transform.position.z - 30 <= ball && ball <= r.transform.position.z - 10);
        RailColorChange colors = rail.GetComponent<RailMaker>().railCollider[0].GetComponent<RailColorChange>();
        Assert.Same(colors.greenNeonPattern[0], colors._meshRenderer[0].material);
        // The rail is landed on and a collider is turned off; turning it off and on restores the
        // plain neon and every collider.
        rail.GetComponent<RailMaker>().railCollider[0].enabled = false;
        rail.SetActive(false);
        rail.SetActive(true);
        Assert.Same(colors.neonPattern[0], colors._meshRenderer[0].material);
        Assert.All(rail.GetComponent<RailMaker>().railCollider, collider => Assert.True(collider.enabled));

        CoinSet coins = GameManager.coinBoxPool[0][0].GetComponent<CoinSet>();
        coins.gameObject.SetActive(true);
        // A collected coin comes back when its box is turned on again.
        coins.coin[0].SetActive(false);
        coins.gameObject.SetActive(false);
        coins.gameObject.SetActive(true);
        Assert.True(coins.coin[0].activeSelf);

        PinManager pins = Play.Bowl(gameManager, 10);
        pins.gameObject.SetActive(false);
        pins.gameObject.SetActive(true);
        // Pins knocked down by the bowl stand upright again, and the box's trigger collider is
        // back on.
        Assert.All(pins.pin, pin => Assert.True(pin.localRotation == Quaternion.identity));
        Assert.True(pins._boxCollider.enabled);

        GameObject fever = gameManager.Ball().feverRail;
        FeverPinSet feverPins = fever.GetComponent<FeverPinSet>();
        feverPins.pin[0].transform.localRotation = Quaternion.AngleAxis(90, Vector3.forward);
        // Fever pins are also reset: upright again and free except for X rotation.
        feverPins.pin[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        fever.SetActive(false);
        fever.SetActive(true);
        Assert.True(feverPins.pin[0].transform.localRotation == Quaternion.identity);
        Assert.Equal(RigidbodyConstraints.FreezeRotationX, feverPins.pin[0].GetComponent<Rigidbody>().constraints);
    }
}
