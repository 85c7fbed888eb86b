namespace Sytazo.Storage.Standard
{
    /// <summary>
    /// A saved URI, stored as its original string. Null converts to null both ways.
    /// </summary>
    public class Uri
    {
        public string OriginalString { get; set; }

        public static explicit operator Uri(System.Uri value)
        {
            return value == null ? null : new Uri { OriginalString = value.OriginalString };
        }

        public static explicit operator System.Uri(Uri value)
        {
            return value == null ? null : new System.Uri(value.OriginalString, System.UriKind.RelativeOrAbsolute);
        }
    }
}
