using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads assets by path through Resources and keeps them until ReleaseAllAsset. Instantiating
/// under a parent keeps the prefab's local position, rotation and scale, as NGUI's AddChild does.
/// </summary>
public class AssetManager
{
    private static Dictionary<string, Object> m_AssetList = new Dictionary<string, Object>();

    /// <summary>
    /// Returns the loaded asset itself (a prefab, a texture), not a copy.
    /// </summary>
    public static Object InstantiateObject(string path)
    {
        Object asset;
        if (!m_AssetList.TryGetValue(path, out asset) || asset == null)
        {
            asset = Resources.Load(path);
            if (asset == null)
            {
                Debug.LogError("AssetManager: no asset at " + path);
                return null;
            }
            m_AssetList[path] = asset;
        }
        return asset;
    }

    public static GameObject Instantiate(string path)
    {
        return Instantiate(InstantiateObject(path) as GameObject);
    }

    public static GameObject Instantiate(string path, GameObject parent)
    {
        return Instantiate(InstantiateObject(path) as GameObject, parent == null ? null : parent.transform);
    }

    public static GameObject Instantiate(string path, Transform parent)
    {
        return Instantiate(InstantiateObject(path) as GameObject, parent);
    }

    public static GameObject Instantiate(GameObject prefab)
    {
        return Object.Instantiate(prefab) as GameObject;
    }

    public static GameObject Instantiate(GameObject prefab, Transform parent)
    {
        GameObject go = Instantiate(prefab);
        go.transform.parent = parent;
        go.transform.localPosition = prefab.transform.localPosition;
        go.transform.localEulerAngles = prefab.transform.localEulerAngles;
        go.transform.localScale = prefab.transform.localScale;
        return go;
    }

    /// <summary>
    /// Forgets what was loaded; the next load goes through Resources again.
    /// </summary>
    public static void ReleaseAllAsset()
    {
        m_AssetList.Clear();
    }
}
