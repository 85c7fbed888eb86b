namespace Sytazo.Paint.Framework.Animations
{
    /// <summary>
    /// Whether an animation brings its element in, takes it out or emphasises it. The names of
    /// each kind are aliases of one value.
    /// </summary>
    public enum AnimationCategory
    {
        In = 0,
        Appearance = In,
        Appear = In,
        Out = 1,
        Disappearance = Out,
        Disappear = Out,
        Emphasis = 2
    }

    /// <summary>
    /// What starts an animation within a slide's click steps.
    /// </summary>
    public enum AnimationTrigger
    {
        OnClick = 0,
        WithPrevious,
        AfterPrevious
    }

    /// <summary>
    /// Whether an effect reveals its element or hides it. The names of each kind are aliases of one
    /// value.
    /// </summary>
    public enum AnimationEffect
    {
        In = 0,
        Open = In,
        LightToDark = In,
        Appear = In,
        Out = 1,
        Close = Out,
        DarkToLight = Out,
        Vanishing = Out
    }

    public enum AnimationDirection
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// The direction an animation runs in. Aliases name the same direction with the two parts in
    /// the other order.
    /// </summary>
    public enum AnimationOrientation
    {
        Left,
        Right,
        Up,
        Down,
        UpLeft,
        UpRight,
        DownLeft,
        DownRight,
        LeftRight,
        RightLeft,
        LTR,
        RTL,
        LBT,
        RBT,
        LeftUp = UpLeft,
        LeftDown = DownLeft,
        RightUp = UpRight,
        DiagonalRight = DownRight,
        BottomLeft = LeftDown,
        LeftTop = UpLeft,
        LeftBottom = DownLeft,
        RightTop = UpRight,
        RightBottom = DownRight
    }

    public enum AnimationMagnitude
    {
        Weak,
        Medium,
        Strong,
        Powerful = Strong,
        Large,
        Small
    }

    /// <summary>
    /// Whether an element is animated as a whole or paragraph by paragraph.
    /// </summary>
    public enum AnimationSequence
    {
        All,
        ByParagraph
    }
}
