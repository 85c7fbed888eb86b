namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// Circle Type
    /// </summary>
    public enum CircleType
    {
        /// <summary>
        /// Ring
        /// </summary>
        Ring,

        /// <summary>
        /// Radial spread
        /// </summary>
        RadialSpread,

        /// <summary>
        /// Central inward
        /// </summary>
        CentralInward,
    }
}
