using UnityEngine;

/// <summary>
/// What a scene's set-up builds with: named objects under a parent, art as blank objects.
/// </summary>
static class Build
{
    public static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// An object with a box collider of that size, at that place under its parent.
    /// </summary>
    public static BoxCollider Box(string name, GameObject parent, Vector3 position, Vector3 size, string tag = "Untagged")
    {
        GameObject go = Make(name, parent, true, tag);
        go.transform.localPosition = position;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }
}
