using System.IO.Packaging;

namespace Sytazo.Paint.Animation.Effects
{
    /// <summary>
    /// Helpers shared by the library's effects.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Makes the absolute pack URI of a resource compiled into this library.
        /// </summary>
        /// <param name="relativePath">The resource path inside the library, for example
        /// "Effects/Animations/Resources/Star.png".</param>
        /// <returns>pack://application:,,,/&lt;this assembly&gt;;component/&lt;relativePath&gt;</returns>
        public static Uri MakePackUri(string relativePath)
        {
            // Reading the scheme name runs PackUriHelper's type initializer, which registers the
            // pack scheme, so the URI parses even before a WPF Application exists.
            var scheme = PackUriHelper.UriSchemePack;
            var assemblyName = typeof(Global).Assembly.GetName().Name;
            var uri = $"{scheme}://application:,,,/{assemblyName};component/{relativePath.TrimStart('/')}";

            return new Uri(uri, UriKind.Absolute);
        }
    }
}
