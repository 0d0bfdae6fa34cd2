// Stand-in for Akavache (not served on NuGet): an object cache that stores values as JSON in one
// file per cache under the user's local data folder, with only the members this app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Akavache
{
    public interface IBlobCache
    {
        IObservable<Unit> InsertObject<T>(string key, T value);
        IObservable<T> GetObject<T>(string key);
        IObservable<Unit> InvalidateAll();
    }

    public static class BlobCache
    {
        static string _applicationName = "Akavache";
        static readonly Dictionary<string, IBlobCache> _caches = new Dictionary<string, IBlobCache>();

        /// <summary>Names the folder the caches are stored in; set it before the first use.</summary>
        public static string ApplicationName
        {
            get => _applicationName;
            set { lock (_caches) { _applicationName = value; _caches.Clear(); } }
        }

        public static IBlobCache UserAccount => Get("userblobs");
        public static IBlobCache Secure => Get("secret");

        static IBlobCache Get(string name)
        {
            lock (_caches)
            {
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), _applicationName);
                var path = Path.Combine(folder, name + ".json");
                if (!_caches.TryGetValue(path, out var cache))
                    _caches[path] = cache = new JsonFileBlobCache(path);
                return cache;
            }
        }
    }

    class JsonFileBlobCache : IBlobCache
    {
        readonly string _path;
        readonly object _lock = new object();

        public JsonFileBlobCache(string path) => _path = path;

        JObject Load() => File.Exists(_path) ? JObject.Parse(File.ReadAllText(_path)) : new JObject();

        public IObservable<Unit> InsertObject<T>(string key, T value)
        {
            lock (_lock)
            {
                var all = Load();
                all[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                File.WriteAllText(_path, all.ToString(Formatting.Indented));
            }
            return Observable.Return(Unit.Default);
        }

        public IObservable<Unit> InvalidateAll()
        {
            lock (_lock)
            {
                if (File.Exists(_path))
                    File.Delete(_path);
            }
            return Observable.Return(Unit.Default);
        }

        public IObservable<T> GetObject<T>(string key)
        {
            lock (_lock)
            {
                var all = Load();
                if (!all.TryGetValue(key, out var token))
                    return Observable.Throw<T>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."));
                return Observable.Return(token.ToObject<T>());
            }
        }
    }
}

namespace Akavache.Sqlite3
{
    public static class Registrations
    {
        /// <summary>Sets the application name the caches are stored under, after running the
        /// SQLite initialisation the caller hands in.</summary>
        public static void Start(string applicationName, Action initSql)
        {
            initSql?.Invoke();
            BlobCache.ApplicationName = applicationName;
        }
    }
}
