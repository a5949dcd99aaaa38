// Stand-in for Akavache: a key/value object cache. Values are stored as JSON (Newtonsoft, default
// settings) under their key alone, so a reader gets them as its own type. Inserts and
// invalidations take effect at the call, before anything subscribes; a read of a missing or
// expired key fails with KeyNotFoundException. BlobCache.LocalMachine keeps its entries in a file in
// the user's data folder (BELTAFEN_DATA, or LocalApplicationData/BeltaFen) and can be replaced,
// e.g. by a fresh InMemoryBlobCache.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using Newtonsoft.Json;

namespace Akavache
{
	public interface IBlobCache
	{
		IObservable<T> GetObject<T>(string key);

		IObservable<Unit> InsertObject<T>(string key, T value, DateTimeOffset? absoluteExpiration = null);

		IObservable<Unit> InvalidateObject<T>(string key);

		IObservable<Unit> Invalidate(string key);
	}

	public static class BlobCache
	{
		static readonly object _lock = new object();
		static IBlobCache _localMachine;

		public static IBlobCache LocalMachine
		{
			get
			{
				lock (_lock)
					return _localMachine ?? (_localMachine = new FileBlobCache());
			}
			set
			{
				lock (_lock)
					_localMachine = value;
			}
		}
	}

	public class InMemoryBlobCache : IBlobCache
	{
		private protected readonly object Lock = new object();
		private protected Dictionary<string, CacheEntry> Entries = new Dictionary<string, CacheEntry>();

		public IObservable<T> GetObject<T>(string key)
		{
			if (key == null)
				throw new ArgumentNullException(nameof(key));
			string json;
			lock (Lock)
			{
				if (!Entries.TryGetValue(key, out var entry))
					return Observable.Throw<T>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."));
				if (entry.Expires.HasValue && entry.Expires.Value <= DateTimeOffset.Now)
				{
					Entries.Remove(key);
					Changed();
					return Observable.Throw<T>(new KeyNotFoundException($"The key '{key}' has expired."));
				}
				json = entry.Json;
			}
			return Observable.Return(JsonConvert.DeserializeObject<T>(json));
		}

		public IObservable<Unit> InsertObject<T>(string key, T value, DateTimeOffset? absoluteExpiration = null)
		{
			if (key == null)
				throw new ArgumentNullException(nameof(key));
			var json = JsonConvert.SerializeObject(value);
			lock (Lock)
			{
				Entries[key] = new CacheEntry { Json = json, Expires = absoluteExpiration };
				Changed();
			}
			return Observable.Return(Unit.Default);
		}

		public IObservable<Unit> InvalidateObject<T>(string key) => Invalidate(key);

		public IObservable<Unit> Invalidate(string key)
		{
			if (key == null)
				throw new ArgumentNullException(nameof(key));
			lock (Lock)
			{
				if (Entries.Remove(key))
					Changed();
			}
			return Observable.Return(Unit.Default);
		}

		/// <summary>Called under the lock after the entries change.</summary>
		private protected virtual void Changed()
		{
		}

		private protected class CacheEntry
		{
			public string Json { get; set; }

			public DateTimeOffset? Expires { get; set; }
		}
	}

	/// <summary>The persistent cache: the entries of an in-memory cache, saved to a file on each change.</summary>
	class FileBlobCache : InMemoryBlobCache
	{
		readonly string _path;

		public FileBlobCache()
		{
			var folder = Environment.GetEnvironmentVariable("BELTAFEN_DATA");
			if (string.IsNullOrEmpty(folder))
				folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BeltaFen");
			_path = Path.Combine(folder, "blobcache.json");
			if (File.Exists(_path))
				Entries = JsonConvert.DeserializeObject<Dictionary<string, CacheEntry>>(File.ReadAllText(_path)) ?? Entries;
		}

		private protected override void Changed()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(_path));
			File.WriteAllText(_path, JsonConvert.SerializeObject(Entries));
		}
	}
}
