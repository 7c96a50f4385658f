using System.Windows;
using System.Windows.Controls;

namespace DBSchemaViewer.FrontEnd.Main.AppUserControls
{
	public partial class DiagramView : UserControl
	{
		public DiagramView()
		{
			// Required to initialize variables
			InitializeComponent();
		}

        /// <summary>
        /// Removes every child from the canvas, including relationship controls and any temporary
        /// drag line.
        /// </summary>
        public void WipeChildControls()
		{
			LayoutRoot.Children.Clear();
		}
        /*
         * When scrollViewer is showing a zoomed-in portion of the Layout Root, and the user zooms out,
         * simply putting to ZOOM with value 1, will only make the axisX dimension to top at 950px, but the 588 pixels
         * on the vertical (Responding to the 1200 axis on horizontal) will remain unseed, as if the layoutRoot as being capped
         * at 1200x950. To solve this issue, every time the zooming operation is done, the ScrollViewer will instantly correct both
         * the offset Eg. X, Y that can be seen by it (as it was before zooming out) and also the scroll bar visibilities.
         * pg 469, WPF 3rd edition
         * */
        public void CheckForScrollBarsVisibility()
        {
            Size LayoutRootScaledSize = GetLayoutCanvasScaledSize();

            // A flag is true when the viewer is larger than the zoomed canvas, so the bar is hidden.
            bool hideHScroll = ScrViewer.Width > LayoutRootScaledSize.Width;
            bool hideVScroll = ScrViewer.Height > LayoutRootScaledSize.Height;
            ScrViewer.HorizontalScrollBarVisibility = hideHScroll ? ScrollBarVisibility.Hidden : ScrollBarVisibility.Visible;
            ScrViewer.VerticalScrollBarVisibility = hideVScroll ? ScrollBarVisibility.Hidden : ScrollBarVisibility.Visible;

            // Runs after the scale change so offsets are corrected against the new scaled size;
            // otherwise a zoomed-out view keeps a scroll position past the end of the content.
            AdjustXOffsetBasedOnNewZoomParams(LayoutRootScaledSize);
            AdjustYOffsetBasedOnNewZoomParams(LayoutRootScaledSize);
        }

        private Size GetLayoutCanvasScaledSize()
        {
            return new Size(LayoutRoot.Width * stCurrentZoom.ScaleX, LayoutRoot.Height * stCurrentZoom.ScaleY);
        }

        protected double UnscaleValueX(double value)
        {
            return value / stCurrentZoom.ScaleX;
        }

        protected double UnscaleValueY(double value)
        {
            return value / stCurrentZoom.ScaleY;
        }

        protected void AdjustXOffsetBasedOnNewZoomParams(Size LayoutRootScaledSize)
        {
            double HScrollbarOffsetScaled = ScrViewer.HorizontalOffset * stCurrentZoom.ScaleX;
            // Free viewer space left after the canvas tail beyond the offset; e.g. viewer 1000,
            // scaled canvas 960, offset 200 at scale 0.8 gives 1000 - (960 - 160) = 200.
            double XVisibleSpaceScaled = ScrViewer.Width - (LayoutRootScaledSize.Width - (HScrollbarOffsetScaled));

            // Only adjusts when already scrolled and blank space shows; otherwise the offset is
            // left alone.
            if (ScrViewer.HorizontalOffset > 0.0 && XVisibleSpaceScaled > 0)
            {
                // Pulls the offset back by the blank space converted to unscaled units; a result
                // at or below zero clamps to the start.
                double offsetXEquiScaled = ScrViewer.HorizontalOffset - UnscaleValueX(XVisibleSpaceScaled);

                if (offsetXEquiScaled > 0) //Layout Canvas is just now alityl showing (root canvas) greater size than scroll bar view is allowing to see
                {
                    ScrViewer.ScrollToHorizontalOffset(offsetXEquiScaled);
                }
                else //Layout canvas is small zoomed out and scrollbar moving right once (now) is allowing to see all Layout Root Canvas contents.
                {
                    ScrViewer.ScrollToHorizontalOffset(0.0);
                }
            }
        }

        protected void AdjustYOffsetBasedOnNewZoomParams(Size LayoutRootScaledSize)
        {
            double VScrollbarOffsetScaled = ScrViewer.VerticalOffset * stCurrentZoom.ScaleY;
            // Same computation as the horizontal case, using height and ScaleY.
            double YVisibleSpaceScaled = ScrViewer.Height - (LayoutRootScaledSize.Height - VScrollbarOffsetScaled);

            if (ScrViewer.VerticalOffset > 0.0 && YVisibleSpaceScaled > 0)
            {
                double offsetYEquiScaled = ScrViewer.VerticalOffset - UnscaleValueY(YVisibleSpaceScaled);

                if (offsetYEquiScaled > 0) //Layout Canvas is just now alityl showing (root canvas) greater size than scroll bar view is allowing to see
                {
                    ScrViewer.ScrollToVerticalOffset(offsetYEquiScaled);
                }
                else //Layout canvas is small zoomed out and scrollbar moving right once (now) is allowing to see all Layout Root Canvas contents.
                {
                    ScrViewer.ScrollToVerticalOffset(0.0);
                }
            }
        }
	}
}
