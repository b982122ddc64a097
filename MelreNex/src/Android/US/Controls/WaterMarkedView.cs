/*
 * A FrameLayout that paints a drawable resource as a watermark in its bottom-right corner, under
 * its children (BEHIND) or over them (OVERLAY). Both constructors share the defaults set in
 * Initialize. DrawWaterMark stays false and DrawableResource stays -1 until the caller sets them.
 * Draw chooses when drawWaterMark runs, and drawWaterMark rebuilds the matrix on every pass.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Math = System.Math;

namespace MelreNex.Android.US.Controls
{
    public class WaterMarkedView : FrameLayout
    {
		public bool DrawWaterMark { get; set; }
		public WatermarkPosition Position { get; set; }
		public int DrawableResource { get; set; }
		public double Scaling { get; set; }
		public int BottomMargin { get; set; }
		public int RightMargin { get; set; }
		public Matrix matrix { get; set; }

        public WaterMarkedView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
			Initialize();
        }

        public WaterMarkedView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
			Initialize();
        }

		private void Initialize()
		{
			Position = WatermarkPosition.BEHIND;
			// ViewGroups skip drawing themselves by default, which would bypass the Draw override.
			this.SetWillNotDraw (false);
			DrawableResource = -1;
			Scaling = 0.3;
			BottomMargin = (int)ViewHelper.GetDIPValue(Context, 20.0f);
			RightMargin = (int)ViewHelper.GetDIPValue(Context, 20.0f);
		}

		public override void Draw (Canvas canvas)
		{
			if (DrawWaterMark && Position == WatermarkPosition.BEHIND) 
			{
				drawWaterMark(canvas);
			}

			// Drawing the watermark before base.Draw puts it beneath the children; drawing it
			// after puts it on top.
			base.Draw(canvas);

			if (DrawWaterMark && Position == WatermarkPosition.OVERLAY)
			{
				drawWaterMark(canvas);
			}
		}

		 protected void drawWaterMark(Canvas canvas)
		 {
			int innerWidth = this.Width;
			int innerHeight = this.Height;
			Bitmap bitmap = Bitmap.CreateBitmap(innerWidth, innerHeight, Bitmap.Config.Argb8888);
			Paint paint = new Paint(PaintFlags.AntiAlias | PaintFlags.FilterBitmap | PaintFlags.DitherFlag);
			 
			// The resource is decoded again on each draw and recycled once it has been painted.
			Bitmap resizeBM = BitmapFactory.DecodeResource (Resources, DrawableResource);

			int max = Math.Max(innerHeight, innerWidth);
			float maxImage = Math.Max(resizeBM.Height, resizeBM.Width);
		 	 
			// The image's longer side becomes Scaling times the view's longer side: a 1000x600
			// view with a 200x100 image gives 1000*0.3/200 = 1.5, so the image is drawn at
			// 300x150.
			float scale =  (float)(max * Scaling / maxImage);
			matrix = new Matrix();
			matrix.PostScale(scale, scale);

			RectF bounds = new RectF(0, 0, resizeBM.Width, resizeBM.Height);
			matrix.MapRect (bounds);
			 
			// MapRect gives the scaled size, so the translation places the image's bottom-right
			// corner one margin in from the view's corner: x = 1000-300-RightMargin.
			matrix.PostTranslate(innerWidth - bounds.Width() - RightMargin, innerHeight - bounds.Height() - BottomMargin);

			canvas.DrawBitmap (resizeBM, matrix, paint);

			resizeBM.Recycle();
			bitmap.Recycle();
		 }
    }
}
