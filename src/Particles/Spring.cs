namespace Sytazo.Paint.Animation.Effects.Particles
{
    /// <summary>
    /// 力 
    /// </summary>
    public class Spring : Force
    {
    }
}
