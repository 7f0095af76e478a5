using System;

/// <summary>
/// Plain singleton: the first read of Instance makes the one object, through its constructor
/// whatever its visibility.
/// </summary>
public class SingletonBase<T> where T : class
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)Activator.CreateInstance(typeof(T), true);
            }

            return instance;
        }
    }
}
