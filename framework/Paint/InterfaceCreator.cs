using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace Sytazo.Paint.Framework
{
    public static class InterfaceCreator
    {
        private static readonly ConcurrentDictionary<Type, object> Instances = new ConcurrentDictionary<Type, object>();

        /// <summary>
        /// The one instance, made on first use, of the single concrete class with a public
        /// parameterless constructor that implements T in the loaded assemblies.
        /// </summary>
        public static T GetInterfaceInstance<T>()
        {
            return (T)Instances.GetOrAdd(typeof(T), type =>
            {
                var implementations = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(assembly => !assembly.IsDynamic)
                    .SelectMany(GetLoadableTypes)
                    .Where(t => type.IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                    .ToList();
                if (implementations.Count != 1)
                    throw new InvalidOperationException($"Expected one class implementing {type.FullName}, found {implementations.Count}.");
                return Activator.CreateInstance(implementations[0]);
            });
        }

        /// <summary>
        /// The assembly's types, less those that can't be loaded.
        /// </summary>
        private static Type[] GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(type => type != null).ToArray();
            }
        }
    }
}
