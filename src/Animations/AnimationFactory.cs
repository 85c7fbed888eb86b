/*
 * Registers concrete IAnimation types under string keys and sorts them into appearance,
 * disappearance and emphasis lists using predicates on the type name. Registering validates the
 * key and type, appends to the master list, then tests the new entry against each predicate.
 * Replacing a predicate rebuilds its list from the master list. CreateNewAnimation finds a type by
 * key, constructs it with the owner element and tags it with a category: the one given, or else
 * one derived from which list holds the key.
 */
using Sytazo.Paint.Framework.Animations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class AnimationFactory
    {
        #region Fields

        /// <summary>
        /// These are set from the constructor through the property setters, so each sub-list is
        /// built as soon as its filter exists.
        /// </summary>
        private Predicate<Type> _appearanceFilter;
        private Predicate<Type> _disappearanceFilter;
        private Predicate<Type> _emphiseFilter;

        /// <summary>
        /// These lists keep registration order. Keys are unique in InnerAnimations, and each
        /// sub-list holds only entries taken from it.
        /// </summary>
        protected readonly List<KeyValuePair<string, Type>> InnerAnimations;
        protected readonly List<KeyValuePair<string, Type>> InnerAppearanceAnimations;
        protected readonly List<KeyValuePair<string, Type>> InnerDisappearanceAnimations;
        protected readonly List<KeyValuePair<string, Type>> InnerEmphiseAnimations;

        #endregion

        #region Properties

        /// <summary>
        /// The ReadOnlyCollection wraps the inner list, so callers see later registrations without
        /// getting a new collection.
        /// </summary>
        public ReadOnlyCollection<KeyValuePair<string, Type>> Animations { get; private set; }

        public ReadOnlyCollection<KeyValuePair<string, Type>> AppearanceAnimations { get; private set; }

        public ReadOnlyCollection<KeyValuePair<string, Type>> DisappearanceAnimations { get; private set; }

        public ReadOnlyCollection<KeyValuePair<string, Type>> EmphiseAnimations { get; private set; }

        public Predicate<Type> AppearanceFilter
        {
            get => _appearanceFilter;
            // A null filter throws before anything changes. Otherwise the matching sub-list is
            // cleared and refilled from every registered entry, so existing registrations are
            // reclassified under the new rule.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _appearanceFilter = value;
                FilterAnimations(InnerAppearanceAnimations, value);
            }
        }

        public Predicate<Type> DisappearanceFilter
        {
            get => _disappearanceFilter;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _disappearanceFilter = value;
                FilterAnimations(InnerDisappearanceAnimations, value);
            }
        }

        public Predicate<Type> EmphiseFilter
        {
            get => _emphiseFilter;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _emphiseFilter = value;
                FilterAnimations(InnerEmphiseAnimations, value);
            }
        }

        #endregion

        public AnimationFactory()
        {
            InnerAnimations = new List<KeyValuePair<string, Type>>();
            InnerAppearanceAnimations = new List<KeyValuePair<string, Type>>();
            InnerDisappearanceAnimations = new List<KeyValuePair<string, Type>>();
            InnerEmphiseAnimations = new List<KeyValuePair<string, Type>>();
            
            Animations = new ReadOnlyCollection<KeyValuePair<string, Type>>(InnerAnimations);
            AppearanceAnimations = new ReadOnlyCollection<KeyValuePair<string, Type>>(InnerAppearanceAnimations);
            DisappearanceAnimations = new ReadOnlyCollection<KeyValuePair<string, Type>>(InnerDisappearanceAnimations);
            EmphiseAnimations = new ReadOnlyCollection<KeyValuePair<string, Type>>(InnerEmphiseAnimations);
            
            // The defaults match case-sensitive substrings of the type name. A type named
            // FlyInAnimation would be an appearance animation. ScaleAnimation contains neither
            // "In" nor "Out", so it is emphasis. A name containing both substrings lands in both
            // the appearance and disappearance lists. Because the emphasis rule is the complement
            // of the other two, every registered type falls into at least one list.
            AppearanceFilter = type => type.Name.Contains("In");
            DisappearanceFilter = type => type.Name.Contains("Out");
            EmphiseFilter = type => !type.Name.Contains("In") && !type.Name.Contains("Out");
        }

        #region Register

        public virtual void RegisterDefaultAnimations()
        {
            // Scans the assembly that defines AnimationFactory itself.
            RegisterAnimations(Assembly.GetAssembly(typeof(AnimationFactory)));
        }

        public virtual void RegisterAnimations(Assembly assembly)
        {
            // Types are registered one by one. A duplicate key throws partway through the loop,
            // and the types registered before it stay registered.
            foreach (Type type in assembly.GetTypes().Where(IsAppropriateAnimation))
            {
                RegisterAnimation(GenerateKey(type), type);
            }
        }

        public virtual void RegisterAnimation(Type type)
        {
            RegisterAnimation(GenerateKey(type), type);
        }

        /// <summary>
        /// The checks run in order: empty key, duplicate key, then type. A null type fails
        /// IsAppropriateAnimation, because IsAssignableFrom(null) is false, and throws "Animation
        /// expected."
        /// </summary>
        public virtual void RegisterAnimation(string key, Type type)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("key");
            }

            if (InnerAnimations.Any(x => x.Key == key))
            {
                throw new ArgumentException("An animation with the same key has been registered.");
            }

            if (!IsAppropriateAnimation(type))
            {
                throw new ArgumentException("Animation expected.");
            }

            KeyValuePair<string, Type> value = new KeyValuePair<string, Type>(key, type);

            // The entry goes into the master list first, then into each sub-list whose filter
            // accepts its type.
            InnerAnimations.Add(value);

            FilterAnimation(InnerAppearanceAnimations, AppearanceFilter, value);
            FilterAnimation(InnerDisappearanceAnimations, DisappearanceFilter, value);
            FilterAnimation(InnerEmphiseAnimations, EmphiseFilter, value);
        }

        public virtual IAnimation CreateNewAnimation(string key, UIElement owner)
        {
            return CreateNewAnimation(key, owner, null);
        }

        public virtual IAnimation CreateNewAnimation(string key, UIElement owner, AnimationCategory? category)
        {
            // An unknown key, including null, throws ArgumentException instead of returning null.
            if (InnerAnimations.All(x => x.Key != key))
            {
                throw new ArgumentException("key");
            }

            Type type = InnerAnimations.First(x => x.Key == key).Value;

            if (type == null)
            {
                return null;
            }

            // The type must have a public constructor that accepts the owner element; otherwise
            // Activator throws. The "as" cast yields null if the created object is not an
            // IAnimation.
            IAnimation animation = Activator.CreateInstance(type, owner) as IAnimation;

            if (animation != null)
            {
                // An explicit category wins. Otherwise appearance is checked before disappearance,
                // so a key present in both lists is classed In, and a key in neither is Emphasis.
                if (category == null)
                {
                    if (InnerAppearanceAnimations.Any(x => x.Key == key))
                    {
                        category = AnimationCategory.In;
                    }
                    else if (InnerDisappearanceAnimations.Any(x => x.Key == key))
                    {
                        category = AnimationCategory.Out;
                    }
                    else
                    {
                        category = AnimationCategory.Emphasis;
                    }
                }

                animation.SetAnimationType(category.Value);
            }

            return animation;
        }

        #endregion

        /// <summary>
        /// Accepts only concrete implementations. IAnimation itself, abstract bases and other
        /// interfaces are rejected.
        /// </summary>
        public virtual bool IsAppropriateAnimation(Type type)
        {
            return typeof(IAnimation).IsAssignableFrom(type) && 
                   !type.IsAbstract && !type.IsInterface;
        }

        #region Get Key ?

        /// <summary>
        /// This is a reverse lookup by exact runtime type. It returns the first key registered for
        /// that type, or an empty string for null or an unregistered type. A subclass of a
        /// registered type does not match.
        /// </summary>
        public string GetAnimationKey(IAnimation animation)
        {
            return GetAnimationKey(InnerAnimations, animation);
        }

        public string GetAppearanceAnimationKey(IAnimation animation)
        {
            return GetAnimationKey(InnerAppearanceAnimations, animation);
        }

        public string GetDisappearanceAnimationKey(IAnimation animation)
        {
            return GetAnimationKey(InnerDisappearanceAnimations, animation);
        }

        public string GetEmphiseAnimationKey(IAnimation animation)
        {
            return GetAnimationKey(InnerEmphiseAnimations, animation);
        }

        #endregion

        /// <summary>
        /// Removes every "Animation" in the name. For example, ScaleAnimation gives the key
        /// "Scale".
        /// </summary>
        protected virtual string GenerateKey(Type type)
        {
            return type.Name.Replace("Animation", "");
        }

        #region Static Method

        /// <summary>
        /// The list is cleared and then refilled in registration order, so it matches what
        /// one-by-one registration under this filter would have produced.
        /// </summary>
        private void FilterAnimations(ICollection<KeyValuePair<string, Type>> collection, Predicate<Type> filter)
        {
            collection.Clear();
            foreach (var animation in Animations)
            {
                FilterAnimation(collection, filter, animation);
            }
        }

        #region Add Value

        /// <summary>
        /// Entries rejected by the filter are skipped without error. A key already in the target
        /// list throws ArgumentException.
        /// </summary>
        private static void FilterAnimation(ICollection<KeyValuePair<string, Type>> collection, Predicate<Type> filter,
            KeyValuePair<string, Type> animation)
        {
            if (!filter(animation.Value))
            {
                return;
            }
            if (collection.Any(x => x.Key == animation.Key))
            {
                throw new ArgumentException("An animation with the same key has been registered.");
            }
            collection.Add(animation);
        }

        #endregion

        #region Get Key

        private static string GetAnimationKey(List<KeyValuePair<string, Type>> list, IAnimation animation)
        {
            if (list == null)
            {
                throw new ArgumentNullException();
            }

            if (animation == null)
            {
                return string.Empty;
            }
            Type type = animation.GetType();
            if (!list.Any(x => x.Value == type))
            {
                return string.Empty;
            }
            return list.First(x => x.Value == type).Key;

        }

        #endregion

        #endregion
    }
}
