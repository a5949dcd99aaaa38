/*
 * Base for data services, holding the Akavache blob cache they share and a typed cache read.
 */
using Akavache;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace BeltaFen.Core.Services.Data
{
    public class BaseService
    {
        protected IBlobCache Cache;

        public BaseService(IBlobCache cache)
        {
            Cache = cache ?? BlobCache.LocalMachine;
        }


        public async Task<T> GetFromCache<T>(string cacheName)
        {
            try
            {
                // Akavache throws KeyNotFoundException for a missing or expired key. Returning
                // default turns that into null for reference types, which callers treat as a cache
                // miss.
                return await Cache.GetObject<T>(cacheName);
            }
            catch (KeyNotFoundException)
            {
                return default(T);
            }
        }

        public void InvalidateCache()
        {
        }
    }
}
