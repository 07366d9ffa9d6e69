/*
 * Thin static wrappers over Unity asset calls: Instantiate loads the named asset from a Resources
 * folder with Resources.Load, then clones it with Object.Instantiate.
 */
using UnityEngine;

public static class Assets
{
    public static T GetAsset<T>(string assetName) where T : Object => Resources.Load<T>(assetName);

    public static T Clone<T>(T obj) where T : Object => Object.Instantiate(obj);

    public static T Instantiate<T>(string assetName) where T : Object => Clone(GetAsset<T>(assetName));

    public static void Destroy(Object obj) => Object.Destroy(obj);

    public static void Destroy(Object obj, float delay) => Object.Destroy(obj, delay);
}
