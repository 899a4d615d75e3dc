/*
 * Reuses items from a stack, so the last item pushed is the first popped. The constructor fills it
 * with initialCount new items. Pop adds growCount more, at least one, whenever the stack is empty.
 * Push takes any item back, even one never popped.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Makes initialCount items up front and growCount more each time it runs empty.
/// </summary>
public class ObjectPool<T>
{
    #region method
    public ObjectPool(int initialCount, int growCount, Func<T> create)
    {
        this.growCount = Math.Max(1, growCount);
        this.create = create;
        grow(initialCount);
    }

    public T Pop()
    {
        if (pool.Count == 0)
        {
            grow(growCount);
        }
        return pool.Pop();
    }

    public void Push(T item)
    {
        pool.Push(item);
    }

    void grow(int count)
    {
        for (int i = 0; i < count; ++i)
        {
            pool.Push(create());
        }
    }
    #endregion

    #region field
    readonly Stack<T> pool = new Stack<T>();
    readonly int growCount;
    readonly Func<T> create;
    #endregion
}
