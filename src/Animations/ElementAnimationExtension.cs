/*
 * Holds one element's animation list as an element extension and converts it to and from
 * ElementSaveInfo. Attached records the owning element and points each animation at it; that owner
 * is later given to animations rebuilt from save data and used to trace failures. GetSaveInfo
 * writes one AnimationSaveInfo per animation in list order. SetSaveInfo merges a saved list back
 * by Id: matching animations are replaced in place, new ones are appended, and those whose Ids are
 * absent from the save data are removed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sytazo.Linq;
using Sytazo.Paint.Animation.Storage;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;
using Sytazo.Paint.Framework.Settings;
using Sytazo.Storage;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    public class ElementAnimationExtension : IExtension<Element>, IExtensionCloneable, IExtensionSavable<ElementSaveInfo>
    {
        /// <summary>
        /// Getter-only, so the same collection instance lives as long as the extension;
        /// ElementExtensions edits it directly, and SetSaveInfo changes it in place rather than
        /// replacing it.
        /// </summary>
        public ObservableCollection<IAnimation> Animations { get; }

        private Element _ownerElement;//这里有个保存状态所以只能一份实例，而不是一类

        /// <summary>
        /// 表示一个动画集合保存功能。
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "为了突出 Animations 的初始化。")]
        public ElementAnimationExtension()
        {
            this.Animations = new ObservableCollection<IAnimation>();
        }

        #region 实现 IExtension


        /// <summary>
        /// 已附加到所属对象。
        /// </summary>
        /// <param name="owner"></param>
        public void Attached(Element owner)
        {
            // Null entries are skipped.
            foreach (IAnimation animation in this.Animations.Where(animation => animation != null))
            {
                animation.Owner = owner;//releated to element  
            }
            _ownerElement = owner;
        }

        /// <summary>
        /// 一般在result=0时被调用
        /// </summary>
        /// <param name="owner"></param>
        public void Detached(Element owner)
        {
            //We can not clear for last state
        }

        /// <summary>
        /// 在保存状态时刷新Id
        /// </summary>
        /// <param name="seed">指数.</param>
        public void OnCloned(int seed)
        {
            // Each non-null animation gets a fresh Id through AnimationExtension.SetNewId, so a
            // cloned element's animations no longer share Ids with the source's.
            foreach (IAnimation animation in this.Animations.Where(animation => animation != null))
            {
                AnimationExtension.SetNewId(animation);
            }
        }

        /// <summary>
        /// 克隆到最后状态时清除
        /// </summary>
        public void CloneFinalState()
        {
            this.Animations.Clear();
        }

        #endregion

        #region ISave
        /// <summary>
        /// 获取临时保存信息。
        /// </summary>
        /// <param name="saveInfo">临时保存信息。</param>
        public void GetSaveInfo(ref ElementSaveInfo saveInfo)
        {
            // Capacity is set to the current count; entries keep the order of Animations.
            saveInfo.Animations = new List<AnimationSaveInfo>(this.Animations.Count);
            foreach (IAnimation animation in this.Animations)
            {
                saveInfo.Animations.Add(GetSaveInfo(animation));//储存了动画信息的集合
            }
        }

        /// <summary>
        /// 设置临时保存信息。
        /// </summary>
        /// <param name="saveInfo">临时保存信息。</param>
        public void SetSaveInfo(ElementSaveInfo saveInfo)
        {
            
            var animations = saveInfo.Animations;
            // A save with no animation list clears the whole collection.
            if (animations == null)
            {
                this.Animations.Clear();
                return;
            }

            foreach (AnimationSaveInfo item in animations)
            {
                try
                {
                    // CreateAnimation throws rather than return null when the save data cannot
                    // build an animation; the exception is caught below, traced, and the entry is
                    // skipped.
                    IAnimation newAnimation = CreateAnimation(item);
                    if (newAnimation == null)
                    {
                        continue;
                    }
                    // Matching is by Id: for Animations [A(1), B(2)] and saved Ids 2 and 3, B is
                    // replaced at index 1 and the new animation 3 is appended; the removal loop
                    // below then drops A, since no saved item has Id 1.
                    IAnimation oldAnimation = this.Animations.FirstOrDefault(x => AnimationExtension.GetId(x) == AnimationExtension.GetId(newAnimation));
                    if (oldAnimation != null)
                    {
                        this.Animations[this.Animations.IndexOf(oldAnimation)] = newAnimation;
                    }
                    else
                    {
                        this.Animations.Add(newAnimation);
                    }
                }
                catch (Exception exception)
                {
                    // Failures are traced only when an owner is known and it returns
                    // TraceSettings; otherwise they are dropped.
                    _ownerElement?.GetSettings<TraceSettings>()?.Tracer.Trace(exception);
                }
            }

            // ToArray takes a snapshot so removal does not disturb the enumeration; an animation
            // whose saved entry failed to rebuild keeps its old instance, because its Id is still
            // in the save list.
            foreach (IAnimation oldAnimation in this.Animations.ToArray().Where(x => animations.All(y => y.Id != AnimationExtension.GetId(x))))
            {
                this.Animations.Remove(oldAnimation);
            }
        }

        #endregion

        #region ISave帮助类
        /// <summary>
        /// Starts from the animation's own save data, then adds the shared values that
        /// CreateAnimation reads back: type key, Id, number, category, trigger and trigger source.
        /// </summary>
        private static AnimationSaveInfo GetSaveInfo(IAnimation animation)
        {
             
            //获取这种对象的ID，基础值，设置赋给保存信息对象
            AnimationSaveInfo saveInfo = animation.GetSaveInfo();
            saveInfo.Type = animation.GetAnimationTypeKey();//获取当前动画的类型的唯一标识符字符key
            saveInfo.Id = AnimationExtension.GetId(animation);
            saveInfo.Number = AnimationExtension.GetNumber(animation);
            saveInfo.Category = AnimationExtension.GetAnimationType(animation);
            saveInfo.Trigger = AnimationExtension.GetTrigger(animation);
            saveInfo.TriggerSource = AnimationExtension.GetTriggerSource(animation);
            return saveInfo;
        }

        private IAnimation CreateAnimation(AnimationSaveInfo saveInfo)
        {
            // The save info decides the concrete type built; the shared values are set from it
            // before the provider applies the rest of the saved state.
            IAnimation animation = saveInfo.CreateAnimation();
            if (animation == null)
            {
                throw new InvalidOperationException($@"{nameof(animation)} is null; Failed to create animation for the type of {saveInfo.Type}.");
            }
             
            //赋值
            AnimationExtension.SetId(animation, saveInfo.Id);
            AnimationExtension.SetNumber(animation, saveInfo.Number);
            AnimationExtension.SetAnimationType(animation, saveInfo.Category);
            AnimationExtension.SetTrigger(animation, saveInfo.Trigger);
            AnimationExtension.SetTriggerSource(animation, saveInfo.TriggerSource);
            // The owner is whatever Attached recorded, so animations restored before any attach
            // get a null owner.
            animation.Owner = this._ownerElement;

            InterfaceCreator.GetInterfaceInstance<ISaveInfoProvider>().SetSaveInfo(animation, saveInfo);
            return animation;
        }
        #endregion  
    }
}
