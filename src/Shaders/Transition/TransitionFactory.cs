/*
 * Keeps a list of string keys mapped to concrete TransitionEffect types and creates effects by
 * key. Types are registered one at a time or by scanning an assembly. The default key is the type
 * name with "TransitionEffect" removed, and duplicate keys throw, so scanning the same assembly
 * twice fails. Transitions is a read-only view over the same list, so it shows later registrations
 * too. CreateNewTransition builds an effect through its parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Microsoft.Expression.Media.Effects;
using Microsoft.Xaml.Behaviors.Media;

namespace Sytazo.Paint.Animation.Effects.Shaders.Transition
{
    public class TransitionFactory
    {
        public TransitionFactory()
        {
            InnerTransitions = new List<KeyValuePair<string, Type>>();
            Transitions = new ReadOnlyCollection<KeyValuePair<string, Type>>(InnerTransitions);
        }

        public virtual void RegisterDefaultTransitions()
        {
            // Scans the assembly holding FadeTransitionEffect first and then this one; a key
            // produced by both would throw on the second scan.
            RegisterTransitions(Assembly.GetAssembly(typeof(FadeTransitionEffect)));
            RegisterTransitions(Assembly.GetAssembly(typeof(TransitionFactory)));
        }

        /// <summary>
        /// 注册程序集
        /// </summary>
        public void RegisterTransitions(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(IsAppropriateTransition)) RegisterTransition(type);
        }

        /// <summary>
        /// 注册过渡动画
        /// </summary>
        public void RegisterTransition(Type type)
        {
            RegisterTransition(GenerateKey(type), type);
        }

        /// <summary>
        /// 注册过渡动画
        /// </summary>
        public void RegisterTransition(string key, Type type)
        {
            if (string.IsNullOrEmpty(key)) throw new ArgumentException("key");

            if (InnerTransitions.Any(x => x.Key == key))
                throw new ArgumentException("An transition with the same key has been registered.");

            if (!IsAppropriateTransition(type)) throw new ArgumentException("TransitionEffect expected.");

            InnerTransitions.Add(new KeyValuePair<string, Type>(key, type));
        }

        public virtual TransitionEffect CreateNewTransition(string key)
        {
            // An empty or null key returns null, while an unregistered key throws.
            if (string.IsNullOrEmpty(key)) return null;

            if (InnerTransitions.All(x => x.Key != key)) throw new ArgumentException("key");

            var type = InnerTransitions.First(x => x.Key == key).Value;

            // Activator.CreateInstance needs a public parameterless constructor.
            return type == null ? null : Activator.CreateInstance(type) as TransitionEffect;
        }

        protected virtual bool IsAppropriateTransition(Type type)
        {
            return typeof(TransitionEffect).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface;
        }

        /// <summary>
        /// Generates a key by type.
        /// </summary>
        protected virtual string GenerateKey(Type type)
        {
            // Every occurrence is removed, so FadeTransitionEffect gets the key Fade.
            return type.Name.Replace(nameof(TransitionEffect), "");
        }

        protected List<KeyValuePair<string, Type>> InnerTransitions { get; }

        public ReadOnlyCollection<KeyValuePair<string, Type>> Transitions { get; }
    }
}
