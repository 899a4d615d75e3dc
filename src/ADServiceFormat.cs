/*
 * Base for ad formats: holds the load result that ad callbacks write and subclass coroutines poll.
 */
using UnityEngine.Purchasing;

public class ADServiceFormat
{
    protected ADService ADs { get { return App.Instance.ADs; } }

    public bool Initialized { get; protected set; }

    protected enum LoadResult
    {
        UNKNOWN = 0,
        LOADED,
        FAIL
    }

    protected LoadResult result = LoadResult.UNKNOWN;


}
