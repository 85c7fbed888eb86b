using System.Windows;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// Adjustable Rotation Animation
    /// </summary>
    public interface IAdjustableRotationAnimation
    {
        /// <summary>
        /// Center of adjustable rotation
        /// </summary>
        Point AdjustableRotationCenter { get; set; }

        /// <summary>
        /// Angle of adjustable rotation
        /// </summary>
        double AdjustableRotationAngle { get; }
    }
}
