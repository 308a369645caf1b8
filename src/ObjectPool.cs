/*
 * Keeps idle objects on a stack and counts the ones handed out. Pop grows the stack by allocCount
 * (at least 1) when it is empty. Push ignores an object that is already idle.
 */
using System;
using System.Collections.Generic;

/// <summary> 만들어 둔 객체를 꺼내 쓰고 돌려받는 풀 (부족하면 allocCount 만큼 더 만듦) </summary>
public class ObjectPool<T> where T : class
{
    private readonly Stack<T> idleObjects = new Stack<T>();
    private readonly Func<T> create;
    private readonly int allocCount;
    private int activeCount;

    public ObjectPool(int firstCount, int allocCount, Func<T> create)
    {
        this.create = create;
        this.allocCount = Math.Max(1, allocCount);
        allocate(firstCount);
    }

    /// <summary>
    /// Idle plus handed-out objects: after 5 are created and 2 are popped, AllCount is 5 and
    /// ActiveCount is 2.
    /// </summary>
    public int AllCount { get { return idleObjects.Count + activeCount; } }

    public int ActiveCount { get { return activeCount; } }

    public T Pop()
    {
        if (idleObjects.Count == 0) allocate(allocCount);

        activeCount++;
        return idleObjects.Pop();
    }

    public void Push(T target)
    {
        // Contains scans the whole idle stack; it stops a double push from adding one object
        // twice.
        if (idleObjects.Contains(target)) return;

        idleObjects.Push(target);
        // The count never goes below zero, so pushing an object that was never popped just adds it
        // to the idle stack.
        if (activeCount > 0) activeCount--;
    }

    private void allocate(int count)
    {
        for (int i = 0; i < count; i++)
        {
            idleObjects.Push(create());
        }
    }
}
