using System.Collections.Generic;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// The saved state of an element that its extensions write to.
    /// </summary>
    public class ElementSaveInfo
    {
        public ICollection<AnimationSaveInfo> Animations { get; set; }
    }

    /// <summary>
    /// The saved state of a slide that its extensions write to.
    /// </summary>
    public class SlideSaveInfo
    {
        /// <summary>
        /// The ids of the slide's animations in playing order.
        /// </summary>
        public List<string> AnimationOrders { get; set; }
    }
}
