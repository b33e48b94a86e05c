/*
 * Declares shared contracts for input detection, weighted random items, async sequence steps,
 * singleton setup, unregistration handles, factories, cycling scroll view callbacks and a typed
 * event system.
 */
using System.Threading.Tasks;

public interface IInputDetector
{
    /// <summary>
    /// The nullable return lets a detector report that no direction was detected.
    /// </summary>
    InputDirection? DetectInputDirection();
}

public interface IRandomWight
{
    int Wight { get; }
}

public interface ISequenceStep
{
    Task OnSequenceStep();
}

public interface ISingleton
{
    void OnSingleCreate();
}

public interface IUnRegister
{
    void UnRegister();
}

public interface IData
{
    int Value { get; }
}

public interface IFactory<T>
{
    T Create();

    void SetParent(UnityEngine.Transform parent);
}

public interface ICycleViewEvent<D> where D : IData
{
    void OnRemoveHead(ScrollViewItem<D> item);

    void OnAddHead(ScrollViewItem<D> item);

    void OnAddLast(ScrollViewItem<D> item);

    void OnRemoveLast(ScrollViewItem<D> item);
}

namespace FrameWork
{
    public interface IRegistrations
    {
    }

    public interface ITypeEventSystem
    {
        /// <summary>
        /// Returns an IUnRegister handle, so a listener can be removed through the handle or by
        /// calling UnRegister with the same delegate.
        /// </summary>
        IUnRegister Register<T>(System.Action<T> onEvent) where T : GameEvent;

        /// <summary>
        /// The new() constraint lets an implementation build the event itself, so the caller passes
        /// no instance.
        /// </summary>
        void Send<T>() where T : new();

        void Send<T>(T e);

        void UnRegister<T>(System.Action<T> onEvent) where T : GameEvent;
    }
}
