using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sytazo.Paint.Framework.Shapes;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// An element on a slide, holding its content as its child. Its render transform places it on
    /// the slide: moved to Location, rotated by Rotation degrees about the centre of Bounds, then
    /// transformed by Transform. Animations wrap that transform and put it back, so the element
    /// changes the values of its transform objects and never replaces them.
    /// </summary>
    public class Element : Decorator, INotifyPropertyChanged, IExtensible<Element>
    {
        private readonly TranslateTransform _translate = new TranslateTransform();
        private readonly RotateTransform _rotate = new RotateTransform();
        private readonly MatrixTransform _transform = new MatrixTransform();
        private readonly Dictionary<Type, object> _settings = new Dictionary<Type, object>();
        private Point _location;

        /// <summary>
        /// The last arranged size. WPF reports RenderSize as 0x0 while the element is collapsed,
        /// so Bounds and the placement use this one and don't change then.
        /// </summary>
        private Size _size;

        public Element()
        {
            Extensions = new ExtensionCollection<Element>(this);
            Outline = new ElementOutline(this);
            RenderTransform = new TransformGroup { Children = { _translate, _rotate, _transform } };
        }

        public ExtensionCollection<Element> Extensions { get; }

        public ElementOutline Outline { get; }

        /// <summary>
        /// The top left of the element on the slide.
        /// </summary>
        public Point Location
        {
            get => _location;
            set
            {
                _location = value;
                UpdatePlacement();
                OnPropertyChanged();
                OnPropertyChanged(nameof(Bounds));
            }
        }

        /// <summary>
        /// The rotation in degrees about the centre of Bounds.
        /// </summary>
        public double Rotation
        {
            get => _rotate.Angle;
            set
            {
                _rotate.Angle = value;
                OnPropertyChanged();
            }
        }

        public Matrix Transform
        {
            get => _transform.Matrix;
            set
            {
                _transform.Matrix = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The element's box on the slide before rotation and Transform.
        /// </summary>
        public Rect Bounds => new Rect(_location, _size);

        /// <summary>
        /// The axis-aligned box on the slide of Bounds after rotation and Transform.
        /// </summary>
        public Rect TransformedBounds()
        {
            Matrix matrix = _translate.Value;
            matrix.Append(_rotate.Value);
            matrix.Append(_transform.Value);
            return Rect.Transform(new Rect(_size), matrix);
        }

        /// <summary>
        /// The content of the element.
        /// </summary>
        public UIElement GetChildrenVisual()
        {
            return Child;
        }

        /// <summary>
        /// The element's one settings object of type T, made on first use.
        /// </summary>
        public T GetSettings<T>() where T : class, new()
        {
            if (!_settings.TryGetValue(typeof(T), out object settings))
            {
                settings = new T();
                _settings[typeof(T)] = settings;
            }
            return (T)settings;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            _size = sizeInfo.NewSize;
            UpdatePlacement();
            OnPropertyChanged(nameof(Bounds));
        }

        private void UpdatePlacement()
        {
            _translate.X = _location.X;
            _translate.Y = _location.Y;
            _rotate.CenterX = _location.X + _size.Width / 2;
            _rotate.CenterY = _location.Y + _size.Height / 2;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
