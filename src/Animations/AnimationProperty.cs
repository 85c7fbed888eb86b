namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// Animation Properties
    /// </summary>
    public enum AnimationProperty
    {
        #region 通用属性

        /// <summary>
        /// Frequency 概率（快慢）
        /// </summary>
        Frequency,
        /// <summary>
        /// Magnitude 强度（大小）
        /// </summary>
        Magnitude,
        /// <summary>
        /// Orientation 左右 上下 左下等方向
        /// </summary>
        Orientation,
        /// <summary>
        /// HorizontalOrientation 左右
        /// </summary>
        HorizontalOrientation,
        /// <summary>
        /// Direction 正向 反向
        /// </summary>
        Direction,
        /// <summary>
        /// Rotation Angle 旋转角度
        /// </summary>
        RotationAngle,
        /// <summary>
        /// Rotation Center 旋转中心
        /// </summary>
        RotationCenter,

        #endregion

        #region 特性属性

        /// <summary>
        /// ZoomScale 缩放比例
        /// </summary>
        ZoomScale,
        /// <summary>
        /// Transparency 透明
        /// </summary>
        Transparency,
        /// <summary>
        /// Sequence 顺序
        /// </summary>
        Sequence,

        #endregion
    }
}
