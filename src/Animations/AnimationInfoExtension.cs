/*
 * Holds one animation's id, number, trigger, trigger source and category, and raises
 * PropertyChanged only when a value actually changes; assigning an equal value does nothing. A new
 * instance gets a fresh GUID id and an empty trigger source, while number, trigger and category
 * start at their default values. The attach and detach hooks keep no state about the owning
 * animation.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;
using System;
using System.ComponentModel;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class AnimationInfoExtension : IExtension<IAnimation>, INotifyPropertyChanged
    {
        private string _id;
        private int _number;
        private AnimationTrigger _trigger;
        private string _triggerSource = string.Empty;
        private AnimationCategory _category;

        /// <summary>
        /// A null or empty value throws, so Id stays a non-empty string from construction on.
        /// </summary>
        public string Id
        {
            get => _id;
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException("Invalid animation id.");
                }
                if (_id == value)
                {
                    return;
                }
                _id = value;
                RaisePropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// There is no range check: any int, including zero and negatives, is accepted.
        /// </summary>
        public int Number
        {
            get => _number;
            set
            {
                if (_number == value)
                {
                    return;
                }
                _number = value;
                RaisePropertyChanged(nameof(Number));
            }
        }

        public AnimationTrigger Trigger
        {
            get => _trigger;
            set
            {
                if (_trigger == value)
                {
                    return;
                }
                _trigger = value;
                RaisePropertyChanged(nameof(Trigger));
            }
        }

        /// <summary>
        /// This setter stores null as given. The AnimationExtension helpers convert null to an
        /// empty string before they call it.
        /// </summary>
        public string TriggerSource
        {
            get => _triggerSource;
            set
            {
                if (_triggerSource == value)
                {
                    return;
                }
                _triggerSource = value;
                RaisePropertyChanged(nameof(TriggerSource));
            }
        }

        public AnimationCategory AnimationCategory
        {
            get => _category;
            set
            {
                if (_category == value)
                {
                    return;
                }
                _category = value;
                RaisePropertyChanged(nameof(AnimationCategory));
            }
        }

        /// <summary>
        /// The id is assigned through the setter, so it gets the same non-empty check. The
        /// PropertyChanged event raised here has no subscribers yet.
        /// </summary>
        public AnimationInfoExtension()
        {
            Id = NextNewId();
        }

        /// <summary>
        /// The "N" format gives 32 hexadecimal digits with no dashes or braces.
        /// </summary>
        public static string NextNewId()
        {
            return Guid.NewGuid().ToString("N");
        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Implementation of IExtension<in IAnimation>

        /// <summary>
        /// Both hooks are empty, so attaching to or detaching from an animation changes nothing
        /// here.
        /// </summary>
        public void Attached(IAnimation owner)
        {
        }

        public void Detached(IAnimation owner)
        {
        }

        #endregion
    }
}
