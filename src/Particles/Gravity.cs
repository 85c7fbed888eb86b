namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 重力
    /// </summary>
    public class Gravity : Force
    {
    }
}
