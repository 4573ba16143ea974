/*
 * Static cache in front of Resources.Load, keyed by asset path. Each Load overload first creates
 * the dictionary if needed, then returns the cached object or loads and caches it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResourcesManager : MonoBehaviour {
	static bool initialized = false;

	static Dictionary<string, UnityEngine.Object> objectsCache = null;

	static int debugHitsCount = 0;

	static void InitCache() {
		if (!initialized) {
			initialized = true;
			objectsCache = new Dictionary<string, UnityEngine.Object>();
		}
	}

	static UnityEngine.Object RetrieveFromCache(string assetPath, System.Type type) {
		UnityEngine.Object ret = null;
		// The key is the path alone, so a later load of the same path with a different type gets
		// the first object; Load<T> then returns null from its as cast.
		objectsCache.TryGetValue(assetPath, out ret);

		if (ret != null) {
			debugHitsCount++;
			return ret;
		} else {
			//it did not cache yet
			ret = UnityEngine.Resources.Load(assetPath, type);

			// Failed loads are not cached, so they are retried on every call.
			if (ret != null) { //only add to cache things that did load
				objectsCache.Add(assetPath, ret);
			}
		}

		return ret;
	}

	public static T Load<T>(string assetPath) where T : class {
		InitCache();
		return RetrieveFromCache(assetPath, typeof(T)) as T;
	}

	//with type (required for scriptableobjects)
	public static UnityEngine.Object Load(string assetPath, Type type) {
		InitCache();
		return RetrieveFromCache(assetPath, type);
	}

	//Without type
	public static UnityEngine.Object Load(string assetPath) {
		InitCache();
		return RetrieveFromCache(assetPath, typeof(UnityEngine.Object));
	}
}
