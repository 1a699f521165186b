using UnityEngine;

/// <summary>
/// Awake also runs in the editor, so Instance is set there too.
/// </summary>
[ExecuteInEditMode]
public abstract class Singleton<T>:MonoBehaviour
    where T:MonoBehaviour
{
    /// <summary>
    /// 单例类型
    /// </summary>
    private static T instance;

    /// <summary>
    /// 构造函数
    /// </summary>
    protected Singleton() { }
    /// <summary>
    /// 静态构造函数
    /// </summary>
    static Singleton() { }

    /// <summary>
    /// 访问单例的属性
    /// </summary>
    public static T Instance
    {
        get { return instance; }
    }
    /// <summary>
    /// 单例对象初始化
    /// </summary>
    protected virtual void Awake()
    {
        // The last object to wake replaces the instance; earlier ones are not destroyed.
        instance = this as T;
    }
}
