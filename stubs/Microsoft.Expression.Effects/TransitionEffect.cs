// Stand-in: the real TransitionEffect comes from the Microsoft.Xaml.Behaviors.Wpf package,
// which is not served here. This class keeps the effect's properties so the library's code
// runs. No effect's pixel shader is rebuilt (a renderer): every effect draws with one
// pass-through shader that shows Input unchanged, because WPF renders no ShaderEffect without a
// pixel shader.

using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Microsoft.Xaml.Behaviors.Media
{
    /// <summary>
    /// Base class of the transition effects: blends from <see cref="OldImage"/> to
    /// <see cref="Input"/> as <see cref="Progress"/> runs from 0 to 1.
    /// </summary>
    public abstract class TransitionEffect : ShaderEffect
    {
        /// <summary>
        /// Identifies the <see cref="Input"/> dependency property (sampler register 0).
        /// </summary>
        public static readonly DependencyProperty InputProperty =
            RegisterPixelShaderSamplerProperty(nameof(Input), typeof(TransitionEffect), 0);

        /// <summary>
        /// Identifies the <see cref="OldImage"/> dependency property (sampler register 1).
        /// </summary>
        public static readonly DependencyProperty OldImageProperty =
            RegisterPixelShaderSamplerProperty(nameof(OldImage), typeof(TransitionEffect), 1);

        /// <summary>
        /// Identifies the <see cref="Progress"/> dependency property (constant register 0).
        /// </summary>
        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register(nameof(Progress), typeof(double), typeof(TransitionEffect),
                new UIPropertyMetadata(0.0, PixelShaderConstantCallback(0)));

        /// <summary>
        /// ps_2_0 bytecode of: dcl t0.xy; dcl_2d s0; texld r0, t0, s0; mov oC0, r0.
        /// </summary>
        private static readonly uint[] PassThroughTokens =
        {
            0xFFFF0200, 0x0200001F, 0x80000000, 0xB0030000, 0x0200001F, 0x90000000, 0xA00F0800, 0x03000042,
            0x800F0000, 0xB0E40000, 0xA0E40800, 0x02000001, 0x800F0800, 0x80E40000, 0x0000FFFF
        };

        private static readonly PixelShader PassThroughShader = CreatePassThroughShader();

        /// <summary>
        /// Sets the pass-through shader and pushes the initial property values to the shader
        /// registers.
        /// </summary>
        protected TransitionEffect()
        {
            PixelShader = PassThroughShader;
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(OldImageProperty);
            UpdateShaderValue(ProgressProperty);
        }

        /// <summary>
        /// Gets or sets the image the transition goes to.
        /// </summary>
        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }

        /// <summary>
        /// Gets or sets the image the transition comes from.
        /// </summary>
        public Brush OldImage
        {
            get { return (Brush)GetValue(OldImageProperty); }
            set { SetValue(OldImageProperty, value); }
        }

        /// <summary>
        /// Gets or sets how far the transition has run, 0 at the start and 1 at the end.
        /// </summary>
        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }

        private static PixelShader CreatePassThroughShader()
        {
            var bytecode = new byte[PassThroughTokens.Length * sizeof(uint)];
            Buffer.BlockCopy(PassThroughTokens, 0, bytecode, 0, bytecode.Length);
            var shader = new PixelShader();
            shader.SetStreamSource(new MemoryStream(bytecode));
            shader.Freeze();
            return shader;
        }
    }
}
