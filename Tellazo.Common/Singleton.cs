using System;

namespace Tellazo.Common
{
    /// <summary>
    /// One lazily made instance of T, created through T's private parameterless constructor.
    /// </summary>
    public static class Singleton<T> where T : class
    {
        static readonly Lazy<T> _instance = new Lazy<T>(() => (T)Activator.CreateInstance(typeof(T), true));

        public static T Instance
        {
            get { return _instance.Value; }
        }
    }
}
