using Android.Graphics;
using Android.Widget;

namespace MelreNex.Android.US.Extensions
{
    /// <summary>
    /// Checks whether a view lies fully inside a scroll view's visible area.
    /// </summary>
    public static class ScrollViewExtensions
    {
        /// <summary>
        /// Check to see if the view is fully visible inside a ScrollView
        /// </summary>
        public static bool IsViewFullyVisible(this ScrollView scrollView, global::Android.Views.View view)
        {
            var scrollBounds = new Rect();
            scrollView.GetDrawingRect(scrollBounds);

            // GetY is relative to the view's parent, so this assumes the view is a direct child of
            // the scroll view's content. Strict comparisons treat a view touching an edge as not
            // fully visible.
            float top = view.GetY();
            float bottom = top + view.Height;

            return scrollBounds.Top < top && scrollBounds.Bottom > bottom;
        }
    }
}
