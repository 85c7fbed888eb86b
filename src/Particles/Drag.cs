namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 惯性 
    /// </summary>
    public class Drag : Force
    {
    }
}
