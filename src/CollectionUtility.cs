using System.Collections.Generic;

public static class CollectionUtility
{
    /// <summary>
    /// Picks one element with UnityEngine.Random, every element equally likely; the list must not
    /// be empty.
    /// </summary>
    public static T GetRandomElement<T>(this List<T> _list)
    {
        return _list[UnityEngine.Random.Range(0, _list.Count)];
    }
}
