/*
 * Empty abstract base that Drag, Gravity and Spring derive from.
 */
namespace Sytazo.Paint.Animation.Effects.Particles
{
    public abstract class Force
    {
    }
}
