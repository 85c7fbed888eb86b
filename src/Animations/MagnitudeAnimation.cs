/*
 * Holds a shared strength setting for animations whose magnitude is weak, medium or strong. It
 * saves and loads that setting, and when IsFrequencyCompatibility is set it also writes and reads
 * an older frequency count. Loading prefers a stored Magnitude. Without one, it derives Magnitude
 * from the frequency and the current Duration using per-repeat thresholds of 100 and 200 ms.
 */
using System.Windows;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    //不少的动效表定义的时候，“幅度”这个是弱中强这个枚举，而下发和“次数”紧密相关
    /// <summary>
    /// 幅度动画
    /// </summary>
    public abstract class MagnitudeAnimation : DirectAnimation
    {
        internal MagnitudeAnimation()
        {
        }
        public MagnitudeAnimation(UIElement owner) : base(owner)
        {
        }

        /// <summary>
        /// Defaults to Medium, so loading with neither Magnitude nor usable frequency data keeps
        /// Medium.
        /// </summary>
        private AnimationMagnitude _magnitude = AnimationMagnitude.Medium;
        /// <summary>
        /// 动效的强度
        /// </summary>
        [AnimationProperty(AnimationProperty.Magnitude)]
        public AnimationMagnitude Magnitude
        {
            get => _magnitude;
            set
            {
                if (value == _magnitude)
                {
                    return;
                }
                _magnitude = value;
                OnPropertyChanged(nameof(Magnitude));
            }
        }

        /// <summary>
        /// 获取一次动效的兼容.
        /// 0.x版本动效使用次数（Frequency）对应动效的具体表现. MagnitudeAnimation的子类不一定和次数挂钩.
        /// </summary>
        public abstract double RepeatTimes { get; }

        /// <summary>
        /// “周期动效”是否处于“幅度兼容”状态.
        /// </summary>
        protected bool IsFrequencyCompatibility;

        /// <summary>
        /// These are per-repeat durations in milliseconds. Only the 100 and 200 ms values are used
        /// in the conversion below.
        /// </summary>
        protected const double OnceWeakMilliseconds = 400;
        protected const double OnceMediumMilliseconds = 200;
        protected const double OnceStrongMilliseconds = 100;

        protected override AnimationSaveInfo GetSaveInfoData()
        {
            var saveInfo = base.GetSaveInfoData();
            
            if (IsFrequencyCompatibility)
            {
                //在兼容状态下，仍然需要记录这个值，以便被0.x版本读取.
                saveInfo.Frequency = RepeatTimes;
            }
            // Magnitude is written on every save, whether or not the frequency is also written.
            saveInfo.Magnitude = Magnitude;

            return saveInfo;
        }

        protected override void SetSaveInfoData(AnimationSaveInfo saveInfo)
        {
            //优先使用magnitude作为动画幅度
            if (saveInfo.Magnitude.HasValue)
            {
                // A stored Magnitude wins, and the frequency branch is then skipped entirely.
                Magnitude = saveInfo.Magnitude.Value;
            }
            else if (IsFrequencyCompatibility)
            {
                //这里做了兼容，0.x版本动效没有Magnitude这个属性，那么将次数转化为幅度并应用到当前对象
                if (saveInfo.Frequency.HasValue)
                {
                    //取得具体执行次数
                    var freq = System.Math.Round(saveInfo.Frequency.Value);
                    //出现次数比1小，就当1处理.
                    if (freq < 1)
                    {
                        // Math.Round rounds halves to even, so 0.4 becomes 0 and 2.5 becomes 2.
                        // Any count under 1 is treated as one repeat, which also keeps the
                        // division below from dividing by zero.
                        freq = 1;
                    }

                    // Duration is read before base.SetSaveInfoData runs, so this is the duration
                    // the object already holds.
                    var totalTime = Duration.TotalMilliseconds;

                    if (totalTime <= 1)
                    {
                        //数据怪异，暂时忽略
                        base.SetSaveInfoData(saveInfo);
                        // The base data is still applied once before leaving, as on the other
                        // paths.
                        return;
                    }

                    // A total above 100 ms and up to 200 ms maps to Medium whatever the count, for
                    // example 150 ms.
                    if (totalTime <= OnceMediumMilliseconds && totalTime > OnceStrongMilliseconds)
                    {
                        Magnitude = AnimationMagnitude.Medium;
                    }
                    else
                    {
                        // Otherwise the time per repeat decides. 1000 ms with frequency 12.4
                        // rounds to 12, about 83 ms per repeat, which gives Weak. With frequency 3
                        // it is about 333 ms, which gives Strong. 80 ms with one repeat also gives
                        // Weak.
                        if (totalTime / freq <= OnceStrongMilliseconds)
                        {
                            //过快的播放会不和谐，给它最慢的幅度
                            Magnitude = AnimationMagnitude.Weak;
                        }
                        else
                        {
                            Magnitude = AnimationMagnitude.Strong;
                        }
                    }
                }
            }
            // The base runs last on every path except the early return above, which calls it
            // itself.
            base.SetSaveInfoData(saveInfo);
        }
    }
}
