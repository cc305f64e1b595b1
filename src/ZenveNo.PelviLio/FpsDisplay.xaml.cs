/*
 * Counts WPF render callbacks and, once more than a second has passed since the last reading,
 * shows that count as the frame rate and starts counting again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZenveNo.PelviLio
{
    /// <summary>
    /// Interaction logic for FpsDisplay.xaml
    /// </summary>
    public partial class FpsDisplay : UserControl
    {
        /// <summary>
        /// Both fields are static, so every FpsDisplay instance adds to and resets the same count
        /// and timestamp.
        /// </summary>
        private static int timesPainted = 0;
        private static DateTime recentTime;

        public FpsDisplay()
        {
            InitializeComponent();
            recentTime = DateTime.Now;
            CompositionTarget.Rendering += CompositionTarget_Rendering;
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            timesPainted++;
            if ((DateTime.Now - recentTime) > TimeSpan.FromSeconds(1))
            {
                fpsCounter.Text = "FPS: " + timesPainted;
                timesPainted = 0;
                recentTime = DateTime.Now;
            }
        }

        /// <summary>
        /// The handler is removed only when the control has no visual parent left, which stops a
        /// detached control from still being called every frame.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            if (VisualTreeHelper.GetParent(this) == null)
            {
                CompositionTarget.Rendering -= CompositionTarget_Rendering;
            }
            base.OnVisualParentChanged(oldParent);
        }
    }
}
