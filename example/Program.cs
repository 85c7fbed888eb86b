/*
 * Builds a WPF window that shows one slide on a board with a title and two shapes, gives them five
 * animations made by key from a factory, and steps through those animations on left mouse clicks.
 * The player is made and prepared once the window has loaded. Each click then plays the next step
 * and ends playing when none is left. The window title lists the animations' keys in the slide's
 * order.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Sytazo.Paint.Animation.Effects.Animations;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Animations;

namespace Sytazo.Paint.Animation.Example
{
    /// <summary>
    /// A slide with a text and two shapes. Each mouse click plays the next click step of the
    /// slide's animations; the click after the last step exits playing.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var slide = new Slide { Background = Brushes.White };
            var board = new Board();
            board.Children.Add(slide);

            var title = AddElement(slide, new TextBlock { Text = "Animations", FontSize = 40 }, new Point(60, 30));
            var circle = AddElement(slide, new Ellipse { Width = 120, Height = 120, Fill = Brushes.SteelBlue }, new Point(80, 150));
            var square = AddElement(slide, new Rectangle { Width = 120, Height = 120, Fill = Brushes.IndianRed }, new Point(320, 150));

            // The slide's list follows the order in which animations are added to its elements.
            var animations = slide.GetAnimations();
            var factory = new AnimationFactory();
            factory.RegisterDefaultAnimations();
            AddAnimation(factory, title, "FadeIn", AnimationTrigger.OnClick);
            AddAnimation(factory, circle, "TranslateIn", AnimationTrigger.WithPrevious);
            AddAnimation(factory, square, "WhirlIn", AnimationTrigger.AfterPrevious);
            AddAnimation(factory, square, "Shake", AnimationTrigger.OnClick);
            AddAnimation(factory, title, "FadeOut", AnimationTrigger.OnClick);

            // The title is built after every AddAnimation call, so it names all five keys.
            var window = new Window
            {
                Title = "Click to play: " + string.Join(", ", animations.Select(factory.GetAnimationKey)),
                Width = 640,
                Height = 400,
                Content = board,
            };
            // Declared out here so that the Loaded handler can create it and the click handler can
            // share it.
            SlideAnimationPlayer player = null;
            window.Loaded += (sender, e) =>
            {
                player = new SlideAnimationPlayer(slide);
                player.PreparePlaying();
            };
            window.MouseLeftButtonDown += (sender, e) =>
            {
                // A click after playing has ended prepares the slide again, so the steps start
                // over from the first one.
                if (!player.IsPlaying)
                    player.PreparePlaying();
                // When no step is left to play, this same click ends playing.
                if (!player.PlayNext())
                    player.ExitPlaying();
            };
            new Application().Run(window);
        }

        private static Element AddElement(Slide slide, UIElement content, Point location)
        {
            // Location sets where the element sits on the slide.
            var element = new Element { Child = content, Location = location };
            slide.Elements.Add(element);
            return element;
        }

        private static void AddAnimation(AnimationFactory factory, Element element, string key, AnimationTrigger trigger)
        {
            // The key is looked up in the factory, so it must be one that
            // RegisterDefaultAnimations has added.
            var animation = factory.CreateNewAnimation(key, element);
            animation.SetTrigger(trigger);
            element.AddAnimation(animation);
        }
    }
}
