using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("Engine")]
public class EngineTests
{
    public static readonly List<string> Log = new List<string>();

    public class Probe : MonoBehaviour
    {
        public GameObject target;
        public Probe other;
        public List<Transform> items = new List<Transform>();
        public Dictionary<int, int> cache = new Dictionary<int, int>();
        private int hidden = 0;
        public UnityEngine.Events.UnityEvent clicked = new UnityEngine.Events.UnityEvent();
        public int hits;
        public void Hit() { hits++; }
        public int Hidden => hidden;
        void Awake() { Log.Add(name + ".Awake"); }
        void OnEnable() { Log.Add(name + ".OnEnable"); }
        void Start() { Log.Add(name + ".Start"); }
        void Update() { Log.Add(name + ".Update"); }
        void OnDestroy() { Log.Add(name + ".OnDestroy"); }
    }

    public class Ctx : ContextView
    {
        void Awake() { Log.Add(name + ".Awake"); }
    }

    public class Waiter : MonoBehaviour
    {
        public int step;
        public IEnumerator Run()
        {
            step = 1;
            yield return new WaitForSeconds(0.5f);
            step = 2;
            yield return Inner();
            step = 4;
        }
        IEnumerator Inner() { yield return null; step = 3; }
    }

    public EngineTests()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "engine-tests-" + Guid.NewGuid()));
        EngineHost.Reset();
        Log.Clear();
    }

    [Fact]
    public void InstantiateRemapsInsideReferencesAndWakesOnlyTheCopy()
    {
        GameObject outside = new GameObject("Outside");
        GameObject prefab = EngineHost.CreatePrefab("P");
        var child = new GameObject("C");
        child.transform.SetParent(prefab.transform);
        var probe = prefab.AddComponent<Probe>();
        probe.target = child;
        probe.other = probe;
        probe.items.Add(child.transform);
        probe.items.Add(outside.transform);
        EngineHost.SetField(probe, "hidden", 7);
        probe.clicked.AddListener(probe.Hit);

        Probe copy = UnityEngine.Object.Instantiate(probe, outside.transform);

        Assert.NotSame(probe, copy);
        Assert.Same(copy, copy.other);
        Assert.Same(copy.transform.Find("C").gameObject, copy.target);
        Assert.Equal(new[] { copy.target.transform, outside.transform }, copy.items);
        Assert.NotSame(probe.items, copy.items);
        Assert.NotSame(probe.cache, copy.cache);
        Assert.Equal(7, copy.Hidden);
        copy.clicked.Invoke();
        Assert.Equal((0, 1), (probe.hits, copy.hits));
        Assert.Same(outside.transform, copy.transform.parent);
        Assert.Equal(new[] { "P(Clone).Awake", "P(Clone).OnEnable" }, Log);
        Assert.Null(UnityEngine.Object.FindObjectsOfType<Probe>().FirstOrDefault(p => p == probe));
    }

    [Fact]
    public void SceneBuildWakesContextViewsFirstThenStartBeforeUpdate()
    {
        EngineHost.RegisterScene("S", () =>
        {
            new GameObject("A").AddComponent<Probe>();
            new GameObject("Ctx").AddComponent<Ctx>();
            Assert.Empty(Log);
        });
        EngineHost.Boot("S");
        EngineHost.Frame();
        Assert.Equal(new[] { "Ctx.Awake", "A.Awake", "A.OnEnable", "A.Start", "A.Update" }, Log);
    }

    [Fact]
    public void InactiveObjectWakesWhenActivated()
    {
        var go = new GameObject("I");
        go.SetActive(false);
        go.AddComponent<Probe>();
        EngineHost.Frame();
        Assert.Empty(Log);
        go.SetActive(true);
        EngineHost.Frame();
        Assert.Equal(new[] { "I.Awake", "I.OnEnable", "I.Start", "I.Update" }, Log);
    }

    [Fact]
    public void DestroyTakesEffectAtEndOfFrame()
    {
        var go = new GameObject("D");
        go.AddComponent<Probe>();
        UnityEngine.Object.Destroy(go);
        Assert.True(go != null);
        EngineHost.Frame();
        Assert.True(go == null);
        Assert.False(go);
        Assert.Contains("D.OnDestroy", Log);
        Assert.DoesNotContain(go, EngineHost.Roots());
    }

    [Fact]
    public void SingleLoadKeepsOnlyDontDestroyOnLoad()
    {
        var output = new StringWriter();
        TextWriter saved = Console.Out;
        Console.SetOut(output);
        try
        {
            EngineHost.RegisterScene("One", () => { new GameObject("Kept"); new GameObject("Gone"); });
            EngineHost.RegisterScene("Two", () => new GameObject("New"));
            EngineHost.Boot("One");
            UnityEngine.Object.DontDestroyOnLoad(EngineHost.Find("Kept"));
            SceneManager.LoadScene("Two");
            Assert.NotNull(EngineHost.Find("Gone"));
            EngineHost.Frame();
            Assert.Equal(new[] { "Kept", "New" }, EngineHost.Roots().Select(r => r.name));
            Assert.Equal(new[] { "Two" }, EngineHost.LoadedScenes());
            SceneManager.LoadScene("Missing", LoadSceneMode.Additive);
            EngineHost.Frame();
            Assert.Equal(new[] { "Two" }, EngineHost.LoadedScenes());
        }
        finally { Console.SetOut(saved); }
        string text = output.ToString();
        Assert.Contains("[scene] loaded Two", text);
        Assert.Contains("[error] Scene 'Missing'", text);
    }

    [Fact]
    public void CoroutineWaitsGameTimeAndStopsWhenDeactivated()
    {
        var waiter = new GameObject("W").AddComponent<Waiter>();
        waiter.StartCoroutine(waiter.Run());
        Assert.Equal(1, waiter.step);
        for (int i = 0; i < 29; i++) EngineHost.Frame();
        Assert.Equal(1, waiter.step);
        EngineHost.Frame();
        Assert.Equal(2, waiter.step);
        EngineHost.Frame();
        Assert.Equal(4, waiter.step);

        waiter.StartCoroutine(waiter.Run());
        waiter.gameObject.SetActive(false);
        waiter.gameObject.SetActive(true);
        for (int i = 0; i < 40; i++) EngineHost.Frame();
        Assert.Equal(1, waiter.step);
    }

    [Fact]
    public void PlayerPrefsSurviveReset()
    {
        PlayerPrefs.SetInt("level", 4);
        PlayerPrefs.SetString("mode", "zen");
        EngineHost.Reset();
        Assert.Equal(4, PlayerPrefs.GetInt("level", 0));
        Assert.Equal("zen", PlayerPrefs.GetString("mode"));
        PlayerPrefs.DeleteAll();
        EngineHost.Reset();
        Assert.False(PlayerPrefs.HasKey("level"));
    }

    [Fact]
    public void ChildPositionComposesParentTransform()
    {
        var parent = new GameObject("Parent").transform;
        parent.position = new Vector3(1, 2, 0);
        parent.localScale = new Vector3(2, 2, 1);
        parent.rotation = Quaternion.Euler(0, 0, 90);
        var child = new GameObject("Child").transform;
        child.SetParent(parent, false);
        child.localPosition = new Vector3(1, 0, 0);
        Assert.True((Vector2)child.position == new Vector2(1, 4));
        child.position = new Vector3(5, 5, 0);
        Assert.True((Vector2)child.localPosition == new Vector2(1.5f, -2f));
        Assert.Equal(90f, child.parent.eulerAngles.z, 3);
    }
}
