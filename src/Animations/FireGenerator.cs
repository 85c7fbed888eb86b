using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// The classic fire buffer: one palette index per pixel, fed by a hot bottom row, where
    /// every other pixel is the decayed average of the pixels below it, so heat rises and cools.
    /// </summary>
    public class FireGenerator
    {
        /// <summary>
        /// The most an averaged pixel cools in one step; each pixel cools by a random amount from
        /// 0 to this, which breaks the glow up into flames reaching most of the way up.
        /// </summary>
        private const int MaxDecay = 5;

        private readonly Random _random = new Random();

        /// <summary>
        /// Gets the width, in pixels, of the buffer the fire animations use.
        /// </summary>
        public static int FireWidth { get; } = 128;

        /// <summary>
        /// Gets the height, in pixels, of the buffer the fire animations use. The animations put
        /// the fire out over this many timer ticks.
        /// </summary>
        public static int FireHeight { get; } = 64;

        /// <summary>
        /// Gets the resolution at which the fire bitmap is made.
        /// </summary>
        public static double Dpi { get; } = 96;

        /// <summary>
        /// Creates a cold (all zero) fire buffer of the given size.
        /// </summary>
        public FireGenerator(int width, int height)
        {
            Width = width;
            Height = height;
            FireData = new byte[width * height];
        }

        /// <summary>
        /// Gets the width of the buffer in pixels.
        /// </summary>
        public int Width { get; }

        /// <summary>
        /// Gets the height of the buffer in pixels.
        /// </summary>
        public int Height { get; }

        /// <summary>
        /// Gets the pixels, Width bytes per row and row 0 at the top; each byte is an index into
        /// the palette of <see cref="SetupFirePalette"/>, 0 cold and 255 hottest.
        /// </summary>
        public byte[] FireData { get; }

        /// <summary>
        /// Runs the fire one step: every pixel above the bottom row becomes the decayed average
        /// of the three pixels below it and the one two rows below, then the bottom row is fed
        /// with random heat, or with cold when putting out, so the flames die down over about
        /// Height steps.
        /// </summary>
        /// <param name="putOut">True to stop feeding the fire.</param>
        public void UpdateFire(bool putOut)
        {
            var data = FireData;
            var width = Width;
            var lastRow = Height - 1;

            // Top to bottom, so the rows read below are still the previous step's.
            for (var y = 0; y < lastRow; y++)
            {
                var below = (y + 1) * width;
                var twoBelow = Math.Min(y + 2, lastRow) * width;
                var row = y * width;

                for (var x = 0; x < width; x++)
                {
                    var left = Math.Max(x - 1, 0);
                    var right = Math.Min(x + 1, width - 1);
                    var sum = data[below + left] + data[below + x] + data[below + right] + data[twoBelow + x];
                    var value = sum / 4 - _random.Next(MaxDecay + 1);
                    data[row + x] = (byte)Math.Max(value, 0);
                }
            }

            // Half the bottom pixels are fully hot, which gives the flames room to stand apart.
            var bottom = lastRow * width;
            for (var x = 0; x < width; x++)
            {
                data[bottom + x] = putOut || _random.Next(2) == 0 ? (byte)0 : (byte)255;
            }
        }

        /// <summary>
        /// Builds the 256-colour fire palette: black through red and yellow to white. Index 0 is
        /// transparent black and the alpha ramps up over the dark reds, so the cold part of the
        /// fire drawn over an element does not cover it.
        /// </summary>
        /// <returns>The palette for <see cref="FireData"/>.</returns>
        public static BitmapPalette SetupFirePalette()
        {
            var colors = new List<Color>(256);

            for (var i = 0; i < 256; i++)
            {
                // Red rises over the first third, green over the second, blue over the last.
                var red = (byte)Math.Min(255, i * 3);
                var green = (byte)Math.Clamp((i - 85) * 3, 0, 255);
                var blue = (byte)Math.Clamp((i - 170) * 3, 0, 255);
                var alpha = (byte)Math.Min(255, i * 4);
                colors.Add(Color.FromArgb(alpha, red, green, blue));
            }

            return new BitmapPalette(colors);
        }
    }
}
