/*
 * Checks touch input, the internet ping, the no-ads store item, start-up services, particle and
 * image effects, damage senders and the service locator against the test host. Tests create
 * components with Make and move time with Host.Step and Host.Run. Private Unity messages are
 * called by reflection through CallPrivate. Assertions read the host log, the last recorded blit
 * and the clips an AudioSource played. The ping test runs a real HttpListener on a free loopback
 * port, then repoints the ping at another free port where nothing listens.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using Soomla.Store;
using Soomla.Store.Example;
using UnitySplitForce;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Touch input, the internet check, the no-ads item, start-up services, effects, damage senders, small parts.</summary>
public class ServicesAndEffectsTests : TestBase
{
    class DamageTaker : MonoBehaviour
    {
        /// <summary>
        /// Adds up every Damage message, so a test can see the total delivered to this object.
        /// </summary>
        public float taken;
        void Damage(float amount) { taken += amount; }
    }

    static void CallPrivate(object target, string method, params object[] args)
    {
        // GetMethod returns null for a wrong name, so Invoke then throws. An overloaded name makes
        // GetMethod throw AmbiguousMatchException.
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
    }

    [Fact]
    public void TouchButtonsDirectionsAndLook()
    {
        var fire = Make<UIInputButton>("Fire");
        var reload = Make<UIInputButton>("Reload");
        var look = Make<UIMovementTouch>("Look");
        var input = Make<UIInputManager>("Input", "m_FireButton", fire, "m_ReloadButton", reload, "m_MoveCamera", look);

        // Fire stays pressed across repeated reads until the pointer exits. Reload reads true once
        // and false after that.
        fire.OnPointerDown(null);
        reload.OnPointerDown(null);
        Assert.True(input.GetFire() && input.GetFire());
        Assert.True(input.GetReload());
        Assert.False(input.GetReload());
        fire.OnPointerExit(null);
        Assert.False(input.GetFire());
        input.getLeft = true;
        Assert.True(input.GetLeft() && !input.GetRight());

        // The second touch drives the look. Moving from (10,10) to (30,15) is a 20 by 5 pixel
        // delta, which reads as 10 and 2.5 after a 0.5 s step.
        Host.SetTouches(new Touch(), new Touch { position = new Vector2(10f, 10f) });
        look.OnPointerDown(null); // the second finger looks
        Host.SetTouches(new Touch(), new Touch { position = new Vector2(30f, 15f) });
        Host.Step(0.5f);
        Assert.Equal(10f, input.GetLookX(), 3);
        Assert.Equal(2.5f, input.GetLookY(), 3);
        // Dropping to one touch logs nothing, and releasing the look zeroes it.
        Host.SetTouches(new Touch());
        Host.Step();
        Assert.Empty(Host.Log);
        look.OnPointerUp(null);
        Assert.Equal(0f, input.GetLookX());
    }

    static int FreePort()
    {
        // Port 0 lets the OS choose a free loopback port; the listener is stopped so the port can
        // be bound again.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    [Fact]
    public void InternetPingIsTrueOnlyWhenItsAddressAnswers()
    {
        string address = "http://127.0.0.1:" + FreePort() + "/";
        using (var listener = new HttpListener())
        {
            listener.Prefixes.Add(address);
            listener.Start();
            // Answers one request with 200 on a background task; GetContext blocks until the ping
            // arrives.
            Task.Run(() => { var ctx = listener.GetContext(); ctx.Response.StatusCode = 200; ctx.Response.Close(); });
            var ping = Make<InternetPing>("Ping", "m_Address", address);
            Host.Step();
            Assert.True(ping.m_InternetAvailable);
            Assert.Same(ping, InternetPing.Instance);
        }
        // The listener is disposed by now, and a newly chosen free port has nothing listening, so
        // the check reports false.
        InternetPing.Instance.m_Address = "http://127.0.0.1:" + FreePort() + "/";
        InternetPing.Instance.CheckForInternetConnection();
        Assert.False(InternetPing.Instance.m_InternetAvailable);
    }

    [Fact]
    public void NoAdsItemHidesTheAdsOnlyOnceBought()
    {
        // Resets the store's static state so earlier tests don't leak in: the initialised flag,
        // the private balance dictionary and both event delegates.
        StoreInitializer.bStoreInitialized = false;
        var owned = (Dictionary<string, int>)typeof(StoreInventory).GetField("s_Balances", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        owned.Clear();
        StoreEvents.OnMarketPurchase = delegate { };
        StoreEvents.OnRestoreTransactionsFinished = delegate { };
        GameObject ad = null;
        // Each load of Menu builds a store initializer, an ad and a catcher told to hide that ad.
        Host.RegisterScene("Menu", () =>
        {
            new GameObject("Store").AddComponent<StoreInitializer>();
            ad = new GameObject("Ad");
            new GameObject("Catcher").AddComponent<NoAdsPurchaseCatcher>().ToDisappear = new[] { ad };
        });
        // By 1.5 s the launch controller has reached Menu, so ad is set.
        var launch = Make<LaunchController>("Launch");
        Host.Run(1.5f);
        // A second initializer doesn't initialise the store again: one Initialize line is logged.
        Make<StoreInitializer>("Store again");
        Host.Step();
        Assert.Single(Host.Log, l => l.StartsWith("SoomlaStore.Initialize"));
        Assert.True(ad.activeSelf);

        // A restore with no balance leaves the ad on. With no_ads at 1 a restore hides it, and a
        // purchase event for the item sets NoAds.
        StoreEvents.OnRestoreTransactionsFinished(true);
        Assert.True(ad.activeSelf);
        Assert.False(launch.NoAds);

        owned["no_ads"] = 1; // only a test buys
        StoreEvents.OnRestoreTransactionsFinished(true);
        Assert.False(ad.activeSelf);
        StoreEvents.OnMarketPurchase(GameStoreAssets.no_ads, "", new Dictionary<string, string>());
        Assert.True(launch.NoAds);
        // Reloading Menu builds a new ad, which is hidden at once while the item is still owned.
        var boughtAd = ad;
        SceneManager.LoadScene("Menu"); // the next scene still owns it
        Host.Step();
        Assert.NotSame(boughtAd, ad);
        Assert.False(ad.activeSelf);
        Assert.True(launch.NoAds);
    }

    [Fact]
    public void ServicesRegisterAtStart()
    {
        // runInBackground is expected to switch on only after one step.
        Application.runInBackground = false;
        var split = Make<SplitForceManager>("SplitForce");
        // SplitForceManager registers itself as the init callback target and logs Init with its
        // app ID string.
        Assert.Same(split, SFManager.Instance.initCallback.Target);
        Assert.Contains("SFManager.Init YOUR_SPLITFORCE_APP_ID", Host.Log);

        // RainController logs its push and purchase registrations at once, with no error lines.
        Make<RainController>("Rain");
        Assert.Contains(Host.Log, l => l.StartsWith("Leanplum: GCM sender id"));
        Assert.Contains(Host.Log, l => l.Contains("iOS remote notifications"));
        Assert.Contains(Host.Log, l => l.Contains("in-app purchases"));
        Assert.False(Application.runInBackground);
        Host.Step();
        Assert.True(Application.runInBackground);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
    }

    static GameObject Particles(bool onlyDeactivate)
    {
        GameObject go = null;
        Host.Build(() =>
        {
            go = new GameObject("Fx");
            // A one-second system; OnlyDeactivate chooses between hiding and destroying the object
            // when it ends.
            go.AddComponent<ParticleSystem>().duration = 1f;
            go.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = onlyDeactivate;
        });
        return go;
    }

    [Fact]
    public void ParticleEffectsEndDelayAndUnlock()
    {
        var destroyed = Particles(false);
        var deactivated = Particles(true);
        // At 0.6 s both effects remain. By 1.6 s one is destroyed and the other is only inactive.
        Host.Run(0.6f);
        Assert.True(destroyed && deactivated.activeSelf);
        Host.Run(1f);
        Assert.False(destroyed);
        Assert.True(deactivated && !deactivated.activeSelf);

        // The parent lives while it has a child. Destroy takes effect at the end of the frame, so
        // the parent is gone only after two steps.
        var parent = Make<CFX_AutodestructWhenNoChildren>("Parent").gameObject;
        new GameObject("Child").transform.SetParent(parent.transform);
        Host.Step();
        Assert.True(parent);
        Object.Destroy(parent.transform.GetChild(0).gameObject);
        Host.Step();
        Host.Step();
        Assert.False(parent);

        ParticleSystem late = null;
        Host.Build(() =>
        {
            var go = new GameObject("Late");
            late = go.AddComponent<ParticleSystem>();
            // With playOnAwake off, the system isn't alive until the fix component plays it on the
            // next step.
            late.playOnAwake = false;
            go.AddComponent<CFX_ShurikenThreadFix>();
        });
        Assert.False(late.IsAlive());
        Host.Step();
        Assert.True(late.IsAlive());

        // The private Unlock clears Locked.
        var help = Make<CFX_InspectorHelp>("Help", "Locked", true);
        CallPrivate(help, "Unlock");
        Assert.False(help.Locked);
    }

    [Fact]
    public void RotatorsTurnByTheirSpeedPerSecond()
    {
        var auto = Make<CFX_AutoRotate>("Auto", "rotation", new Vector3(0f, 90f, 0f));
        var kunai = Make<KunaiRotation>("Kunai", "ySpeed", 90f);
        var spin = Make<Spin>("Spin", "speed", 90f);
        // Ten steps of 0.1 s at 90° a second add up to 90° about y for each rotator.
        Host.Run(1f, 0.1f);
        Assert.Equal(90f, auto.transform.eulerAngles.y, 0.01f);
        Assert.Equal(90f, kunai.transform.eulerAngles.y, 0.01f);
        Assert.Equal(90f, spin.transform.eulerAngles.y, 0.01f);
    }

    [Fact]
    public void ParticleSpawnerSpawnsAtItsTimesAndDestroysAfterThem()
    {
        var first = new GameObject("P1");
        var second = new GameObject("P2");
        var at = new GameObject("At").transform;
        at.position = new Vector3(1f, 2f, 3f);
        Make<_UIParticleSpawner>("Spawner", "particleList", new[] { first, second },
            "particleSpawnTime", new[] { 0f, 0.5f }, "particleDestroyTime", new[] { 1f, 1f },
            "customPositions", new[] { at, at });
        // Spawns at 0 s and 0.5 s, each destroyed 1 s later. At 0.3 s only P1 exists, at (1,2,3);
        // by 0.7 s P2 exists. At 1.2 s P1 is gone while P2 lives until 1.5, and by 1.8 s both are
        // gone.
        Host.Run(0.3f);
        var one = GameObject.Find("P1(Clone)");
        Assert.True(one.transform.position == at.position);
        Assert.Null(GameObject.Find("P2(Clone)"));
        Host.Run(0.4f);
        var two = GameObject.Find("P2(Clone)");
        Assert.True(two);
        Host.Run(0.5f);
        Assert.False(one);
        Assert.True(two);
        Host.Run(0.6f);
        Assert.False(two);
    }

    [Fact]
    public void ImageEffectsPassTheirMaterialAndParametersToTheBlit()
    {
        var shader = new Shader();
        var source = new RenderTexture();
        var destination = new RenderTexture();
        var sepia = Make<SepiaToneEffect>("Sepia", "shader", shader);
        // Sepia blits source to destination with a material built on its shader.
        CallPrivate(sepia, "OnRenderImage", source, destination);
        Assert.Same(source, Graphics.LastBlit.source);
        Assert.Same(destination, Graphics.LastBlit.dest);
        Assert.Same(shader, Graphics.LastBlit.mat.shader);

        foreach (ImageEffectBase effect in new ImageEffectBase[] { Make<TwirlEffect>("Twirl", "angle", 90f), Make<VortexEffect>("Vortex", "angle", 90f) })
        {
            CallPrivate(effect, "OnRenderImage", source, destination);
            var values = Graphics.LastBlit.mat.Values;
            // An angle of 90 reaches the shader as π/2 radians in _Angle. _CenterRadius has x 0.5
            // and z 0.3 for Twirl or 0.4 for Vortex.
            Assert.Equal((float)System.Math.PI / 2f, (float)values["_Angle"], 3);
            var centerRadius = (Vector4)values["_CenterRadius"];
            Assert.Equal(0.5f, centerRadius.x);
            Assert.Equal(effect is TwirlEffect ? 0.3f : 0.4f, centerRadius.z);
        }
    }

    static DamageTaker Target(int layer, float z)
    {
        // The collider sits on a child in the given layer, so a hit on it must reach the parent's
        // Damage.
        var taker = Make<DamageTaker>("Enemy");
        var box = new GameObject("Hitbox") { layer = layer };
        box.AddComponent<BoxCollider>();
        box.transform.SetParent(taker.transform);
        taker.transform.position = new Vector3(0f, 0f, z);
        return taker;
    }

    [Fact]
    public void TriggerDamageSenderHitsUpwardsThenGoes()
    {
        var taker = Target(0, 0f);
        var sender = Make<UFPSDamageSender>("Bullet", "damage", 25f);
        // The trigger delivers 25 to the collider's parent, and the sender is destroyed by the
        // next step.
        sender.OnTriggerEnter(taker.GetComponentInChildren<BoxCollider>());
        Assert.Equal(25f, taker.taken);
        Host.Step();
        Assert.False(sender);
    }

    [Fact]
    public void RayDamageSenderHitsOnlyWithinReachOnItsMask()
    {
        var clip = new AudioClip();
        var knife = Make<UFPS_DamageSender>("Knife", "mask", (LayerMask)(1 << 8), "hitSound", clip);
        var audio = knife.gameObject.AddComponent<AudioSource>();
        var near = Target(8, 2f);
        var far = Target(8, 4f);
        // Only layer 8 counts. The target at z 2 takes 30 and the hit clip plays once, while the
        // one at z 4 takes nothing.
        knife.SendMessage("SendDamage", 30f);
        Assert.Equal(30f, near.taken);
        Assert.Equal(new[] { clip }, audio.PlayedClips);

        // With the near box on layer 9 nothing is hit and no second clip plays.
        near.GetComponentInChildren<BoxCollider>().gameObject.layer = 9;
        knife.SendMessage("SendDamage", 30f);
        Assert.Equal(30f, near.taken);
        Assert.Equal(0f, far.taken);
        Assert.Single(audio.PlayedClips);
    }

    [Fact]
    public void TextureManagerKeepsTheFirstInstance()
    {
        var first = Make<TextureManager>("Textures");
        // The second TextureManager is destroyed and the first stays Instance.
        var second = Make<TextureManager>("Textures again");
        Assert.Same(first, TextureManager.Instance);
        Assert.False(second);
        Assert.True(first);
    }

    [Fact]
    public void TestButtonAndAdCollapseEvent()
    {
        Make<TestButtonScript>("Button").TestButton();
        Assert.Contains("BUTTON WORKS", Host.Log);

        // Raising with no handler attached doesn't throw. The handler sees only the one raise made
        // while it was attached.
        Interop.RaiseCollapsedAdControl();
        int raised = 0;
        System.EventHandler handler = (sender, args) => raised++;
        Interop.CollapseAdControl += handler;
        Interop.RaiseCollapsedAdControl();
        Interop.CollapseAdControl -= handler;
        Assert.Equal(1, raised);
    }

    [Fact]
    public void LocatorKeepsOneServicePerTypeUnlessOverwritten()
    {
        var a = Make<TestButtonScript>("A");
        var b = Make<TestButtonScript>("B");
        Assert.False(Locator.ContainsTypeOf<TestButtonScript>());
        Assert.Equal(-1, Locator.IndexOf<TestButtonScript>());
        // Spin takes index 0 and a takes index 1. Providing b without overwrite keeps a; with
        // overwrite b replaces it at the same index, and an unregistered type gives null.
        Locator.Provide(Make<Spin>("Spin"));
        Locator.Provide(a);
        Locator.Provide(b);
        Assert.Same(a, Locator.Get<TestButtonScript>());
        Assert.Equal(1, Locator.IndexOf<TestButtonScript>());
        Locator.Provide(b, true);
        Assert.Same(b, Locator.Get<TestButtonScript>());
        Assert.Equal(1, Locator.IndexOf<TestButtonScript>());
        Assert.Null(Locator.Get<KunaiRotation>());

        // Logs the requester's name and the registered services, b among them.
        Locator.PrintAllServices(a);
        Assert.Contains(Host.Log, l => l.Contains("requestedBy: A"));
        Assert.Contains(Host.Log, l => l.Contains("services: B"));
    }
}
