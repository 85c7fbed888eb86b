namespace Sytazo.Paint.Animation.Effects.Shaders.Transition
{
    /// <summary>
    /// The extra space, in pixels, an effect may render into on each side of the element.
    /// </summary>
    public class EffectPadding
    {
        /// <summary>
        /// Gets or sets the extra space on the left.
        /// </summary>
        public double PaddingLeft { get; set; }

        /// <summary>
        /// Gets or sets the extra space at the top.
        /// </summary>
        public double PaddingTop { get; set; }

        /// <summary>
        /// Gets or sets the extra space on the right.
        /// </summary>
        public double PaddingRight { get; set; }

        /// <summary>
        /// Gets or sets the extra space at the bottom.
        /// </summary>
        public double PaddingBottom { get; set; }
    }
}
