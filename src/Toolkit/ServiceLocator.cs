using System;
using System.Collections.Generic;

namespace Pritebex.Toolkit
{
    /// <summary>
    /// A registry of single instances, looked up by the type they were registered under.
    /// </summary>
    public static class ServiceLocator
    {
        private static readonly Dictionary<Type, object> Instances = new Dictionary<Type, object>();

        public static void Register<T>(T instance)
        {
            Instances[typeof(T)] = instance;
        }

        /// <summary>
        /// Throws KeyNotFoundException when nothing was registered under T.
        /// </summary>
        public static T GetInstance<T>()
        {
            return (T)Instances[typeof(T)];
        }
    }
}
