namespace Sytazo.Storage.Standard
{
    /// <summary>
    /// A saved time span, stored as ticks.
    /// </summary>
    public struct TimeSpan
    {
        public long Ticks { get; set; }

        public static explicit operator TimeSpan(System.TimeSpan value)
        {
            return new TimeSpan { Ticks = value.Ticks };
        }

        public static explicit operator System.TimeSpan(TimeSpan value)
        {
            return new System.TimeSpan(value.Ticks);
        }
    }
}
