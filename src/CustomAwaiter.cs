/*
 * Awaitable that is completed by hand. Awaiting it stores the continuation, and Complete records
 * the result and exception, marks it done and resumes the waiter. Only the last continuation is
 * kept. If Complete runs before the await, IsCompleted is already true and GetResult returns at
 * once.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Networking;

public class CustomAwaiter<T> : INotifyCompletion
{
 private bool _isDone;
    private Exception _exception;
    private Action _continuation;
 
    private T _result;
    public CustomAwaiter<T> GetAwaiter()
    {
        return this;
    }
    public bool IsCompleted => _isDone;
 
    public T GetResult()
    {
        // An exception passed to Complete is thrown at the await.
        if (_exception != null) throw _exception;
        return _result;
    }
 
    public void Complete(T result,Exception e)
    {
        _isDone = true;
        _exception = e;
 
        _result = result;
 
        _continuation?.Invoke();
    }
    void INotifyCompletion.OnCompleted(Action continuation)
    {
        _continuation = continuation;
    }
}
