/// <summary>
/// 单例对象基类
/// </summary>
/// <typeparam name="T"></typeparam>
public class SingleBase<T> where T : class, new()
{
    /// <summary>
    /// 对象单例
    /// </summary>
    public static T I =>  SingleClass.Instance;

    /// <summary>
    /// 静态构造函数，创建单例
    /// </summary>
    private class SingleClass
    {
        // ReSharper disable once EmptyConstructor
        public SingleClass()
        {
        }

        /// <summary>
        /// Nested class holds the instance, so it is created on first access of I, once per T.
        /// </summary>
        public static readonly T Instance = new T();
    }
}

/// <summary>
/// 单例对象属性实现
/// </summary>
/// <typeparam name="T"></typeparam>
internal static class SingletonProperty<T> where T : class, ISingleton, new()
{
    /// <summary>
    /// 对象单例引用
    /// </summary>
    private static T mInstance;

    /// <summary>
    /// 对象单例
    /// </summary>
    public static T Instance
    {
        get
        {
            // The lock keeps two threads from both creating the instance and both calling
            // OnSingleCreate.
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new T();
                    mInstance.OnSingleCreate();
                }
            }

            return mInstance;
        }
    }

    /// <summary>
    /// 将对象置为null
    /// </summary>
    public static void Dispose()
    {
        // The next Instance access creates a new object and calls OnSingleCreate again.
        mInstance = null;
    }

    /// <summary>
    /// 锁定
    /// </summary>
    private static readonly object mLock = new object();
}
