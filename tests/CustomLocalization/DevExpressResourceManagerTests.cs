/*
 * Exercises the DevExpressResourceManager singleton with TableManager, a ResourceManager stub that
 * answers from a dictionary keyed by culture name and resource name and records when it is
 * released. The tests pin down the following behaviour: GetString caches each hit and each miss
 * per name and culture, adding a manager clears a remembered miss, and GetObject never caches.
 * Removing or releasing managers releases them and drops their cached strings, and lookups keep
 * working while another thread registers managers. Each test uses its own Rm.* names and removes
 * what it adds, because the singleton outlives every test.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.CustomLocalization;
using Xunit;

namespace Security.Tests.CustomLocalization;

[Collection("Global state")]
public class DevExpressResourceManagerTests
{
    private static readonly CultureInfo Es = new("es-ES");
    private static readonly CultureInfo Ca = new("ca-ES");
    /// <summary>
    /// This is the shared instance, so anything one test registers stays visible to later tests
    /// unless it is removed.
    /// </summary>
    private readonly DevExpressResourceManager _rm = DevExpressResourceManager.Instance;

    /// <summary>A manager answering from a table keyed by culture name and resource name.</summary>
    private sealed class TableManager : ResourceManager
    {
        private readonly Dictionary<(string, string), object> _table = [];
        public bool Released;

        public TableManager Add(string culture, string name, object value)
        {
            _table[(culture, name)] = value;
            return this;
        }

        /// <summary>
        /// GetString goes through GetObject and turns any non-string value into null through the as
        /// cast.
        /// </summary>
        public override string GetString(string name, CultureInfo culture) => GetObject(name, culture) as string;

        /// <summary>
        /// The key uses culture.Name, so es-ES and es are different keys. An unknown pair gives
        /// null instead of throwing.
        /// </summary>
        public override object GetObject(string name, CultureInfo culture) =>
            _table.TryGetValue((culture.Name, name), out var value) ? value : null;

        /// <summary>
        /// This only records the call, so a test can see that the resource manager under test
        /// released this manager.
        /// </summary>
        public override void ReleaseAllResources() => Released = true;
    }

    [Fact]
    public void GetString_CachesPerNameAndCulture_AndRemovedManagerReleases()
    {
        var manager = new TableManager().Add("es-ES", "Rm.Cache", "uno").Add("ca-ES", "Rm.Cache", "un");
        _rm.AddResourceManager("Rm.Cache", manager);
        Assert.Equal("uno", _rm.GetString("Rm.Cache", Es));
        // The table entry changes after the first read, but the read after it still returns uno
        // rather than altre, which shows the value came from the cache.
        manager.Add("es-ES", "Rm.Cache", "altre");
        Assert.Equal("uno", _rm.GetString("Rm.Cache", Es));
        // The cache is kept per culture: ca-ES was never read before, so this lookup goes to the
        // manager and gets un.
        Assert.Equal("un", _rm.GetString("Rm.Cache", Ca));

        // Removal must release the manager and also evict the cached uno, so the es-ES read that
        // follows returns null.
        _rm.RemoveResourceManager("Rm.Cache");
        Assert.True(manager.Released);
        Assert.False(_rm.GetResourceManagers().ContainsKey("Rm.Cache"));
        Assert.Null(_rm.GetString("Rm.Cache", Es));
        // An empty name gives null rather than an exception.
        Assert.Null(_rm.GetString("", Es));
    }

    [Fact]
    public void GetString_RemembersAMissPerCulture_UntilAManagerIsAdded()
    {
        // This es-ES miss is remembered. Adding a manager afterwards must invalidate it, which the
        // later read proves by returning tarde.
        Assert.Null(_rm.GetString("Rm.Miss", Es));

        _rm.AddResourceManager("Rm.Miss", new TableManager().Add("es-ES", "Rm.Miss", "tarde"));
        try
        {
            // The table has no ca-ES entry, so this null is an ordinary miss.
            Assert.Null(_rm.GetString("Rm.Miss", Ca));
            Assert.Equal("tarde", _rm.GetString("Rm.Miss", Es));
        }
        finally
        {
            _rm.RemoveResourceManager("Rm.Miss");
        }
    }

    [Fact]
    public void AddResourceManager_ReplacesTheSameName_AndGetStringFromResourceAsksOnlyThatManager()
    {
        var first = new TableManager().Add("es-ES", "Rm.Replace", "primero");
        var second = new TableManager().Add("es-ES", "Rm.Replace", "segundo");
        _rm.AddResourceManager("Rm.Replace", first);
        _rm.AddResourceManager("Rm.Replace", second);
        // Culture is static and is used by the overloads that take no culture. It is set to es-ES
        // here and restored in finally.
        var before = DevExpressResourceManager.Culture;
        DevExpressResourceManager.Culture = Es;
        try
        {
            Assert.Same(second, _rm.GetResourceManagers()["Rm.Replace"]);
            Assert.Equal("segundo", _rm.GetString("Rm.Replace"));
            // GetStringFromResource asks only the named manager. In each of the two calls after
            // this, one name is either unregistered or missing from the table, and both return
            // null with no fallback to other managers.
            Assert.Equal("segundo", _rm.GetStringFromResource("Rm.Replace", "Rm.Replace"));
            Assert.Null(_rm.GetStringFromResource("Rm.Unknown", "Rm.Replace"));
            Assert.Null(_rm.GetStringFromResource("Rm.Replace", "Rm.Other"));
        }
        finally
        {
            DevExpressResourceManager.Culture = before;
            _rm.RemoveResourceManager("Rm.Replace");
        }
    }

    [Fact]
    public void Lookups_OnTwoThreads_WhileAnotherAddsAndRemovesManagers()
    {
        var manager = new TableManager().Add("es-ES", "Rm.Thread", "fil");
        var stop = false;
        // The writer keeps adding and removing four rotating names until stop is set. Volatile
        // reads and writes make the flag visible across threads.
        var writer = Task.Run(() =>
        {
            for (var i = 0; !Volatile.Read(ref stop); i++)
            {
                _rm.AddResourceManager("Rm.Thread." + i % 4, manager);
                _rm.RemoveResourceManager("Rm.Thread." + i % 4);
            }
        });
        try
        {
            // Each of the two readers runs 2000 rounds that mix unique names (always misses, which
            // fill the cache), alternating cultures and uncached GetObject calls. The test passes
            // if nothing throws or hangs.
            Task.WaitAll(Enumerable.Range(0, 2).Select(reader => Task.Run(() =>
            {
                for (var i = 0; i < 2000; i++)
                {
                    _rm.GetString($"Rm.Thread.{reader}.{i}", Es);
                    _rm.GetString("Rm.Thread", i % 2 == 0 ? Es : Ca);
                    _rm.GetObject("Rm.Thread", Es);
                }
            })).ToArray());
        }
        finally
        {
            // The writer is stopped and joined even when a reader fails, so it cannot go on
            // changing the singleton during later tests.
            Volatile.Write(ref stop, true);
            writer.Wait();
        }
    }

    [Fact]
    public void GetObject_SearchesEveryManagerWithoutCaching()
    {
        var manager = new TableManager().Add("es-ES", "Rm.Object", 42);
        _rm.AddResourceManager("Rm.Object", manager);
        Assert.Equal(42, _rm.GetObject("Rm.Object", Es));
        manager.Add("es-ES", "Rm.Object", 43);
        // Replacing 42 with 43 in the table is seen immediately, which shows that GetObject does
        // not cache.
        Assert.Equal(43, _rm.GetObject("Rm.Object", Es));
        _rm.RemoveResourceManager("Rm.Object");
        Assert.Null(_rm.GetObject("Rm.Object", Es));
    }

    [Fact]
    public void ReleaseAllResources_DropsEveryManagerAndItsCachedStrings()
    {
        // The registered managers are captured first so the finally block can add them back.
        // Rm.Release is filtered out there because the test wants it gone.
        var saved = _rm.GetResourceManagers();
        var manager = new TableManager().Add("es-ES", "Rm.Release", "guardado");
        _rm.AddResourceManager("Rm.Release", manager);
        Assert.Equal("guardado", _rm.GetString("Rm.Release", Es));
        try
        {
            _rm.ReleaseAllResources();

            Assert.True(manager.Released);
            // Release empties the registry as well as releasing each manager, and the cached
            // guardado must be dropped along with it.
            Assert.Empty(_rm.GetResourceManagers());
            Assert.Null(_rm.GetString("Rm.Release", Es));
        }
        finally
        {
            foreach (var pair in saved.Where(p => p.Key != "Rm.Release"))
            {
                _rm.AddResourceManager(pair.Key, pair.Value);
            }
        }
    }
}
