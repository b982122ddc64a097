// Stand-in for Mono.Android's Android.Graphics (+Drawables): geometry that computes (Rect,
// RectF, Matrix scale/translate), colours parsed from "#RRGGBB", and a paint whose text width
// is estimated from the text size. There is no renderer: bitmaps are blank placeholders of their
// size, drawing leaves them blank, and a compressed bitmap is a blank 1x1 PNG.
using System;
using System.Globalization;
using System.IO;
using Android.Content.Res;
using Java.Lang;
using Object = Java.Lang.Object;

namespace Android.Graphics
{
    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        FilterBitmap = 2,
        DitherFlag = 4
    }

    public struct Color
    {
        public Color(int argb)
        {
            ToArgb = argb;
        }

        public int ToArgb { get; }
        public byte A => (byte)(ToArgb >> 24);
        public byte R => (byte)(ToArgb >> 16);
        public byte G => (byte)(ToArgb >> 8);
        public byte B => (byte)ToArgb;

        /// <summary>"#RRGGBB" or "#AARRGGBB".</summary>
        public static Color ParseColor(string colorString)
        {
            // Unlike Android, which needs the leading '#' and also accepts colour names such as
            // "red", this stub takes the hex digits with or without '#' and throws on any name.
            var hex = colorString?.TrimStart('#') ?? string.Empty;
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
                throw new ArgumentException("Unknown color " + colorString);
            return new Color((int)(hex.Length == 6 ? 0xff000000 | value : value));
        }

        public static implicit operator int(Color color) => color.ToArgb;
    }

    public class Rect : Object
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Width() => Right - Left;

        public int Height() => Bottom - Top;
    }

    public class RectF : Object
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;

        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Width() => Right - Left;

        public float Height() => Bottom - Top;
    }

    /// <summary>Scale then translate, which is all the app composes.</summary>
    public class Matrix : Object
    {
        private float _sx = 1, _sy = 1, _dx, _dy;

        public bool PostScale(float sx, float sy)
        {
            _sx *= sx;
            _sy *= sy;
            _dx *= sx;
            _dy *= sy;
            return true;
        }

        public bool PostTranslate(float dx, float dy)
        {
            _dx += dx;
            _dy += dy;
            return true;
        }

        public bool MapRect(RectF rect)
        {
            rect.Left = rect.Left * _sx + _dx;
            rect.Right = rect.Right * _sx + _dx;
            rect.Top = rect.Top * _sy + _dy;
            rect.Bottom = rect.Bottom * _sy + _dy;
            return true;
        }
    }

    /// <summary>Text measures as half an em a character and one em high.</summary>
    public class Paint : Object
    {
        public Paint()
        {
        }

        public Paint(PaintFlags flags)
        {
            Flags = flags;
        }

        public PaintFlags Flags { get; set; }
        public float TextSize { get; set; } = 14f;

        public void Set(Paint src)
        {
            Flags = src.Flags;
            TextSize = src.TextSize;
        }

        public float MeasureText(string text) => (text ?? string.Empty).Length * TextSize * 0.5f;

        public void GetTextBounds(string text, int start, int end, Rect bounds)
            => bounds.Set(0, -(int)System.Math.Ceiling(TextSize), (int)System.Math.Ceiling((end - start) * TextSize * 0.5f), 0);
    }

    public class Bitmap : Object
    {
        private static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        private Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

        internal static Bitmap Blank(int width, int height) => new Bitmap(width, height);

        /// <summary>
        /// The format and quality arguments are ignored: asking for Jpeg still writes PNG bytes,
        /// whereas Android encodes the bitmap's own pixels in the requested format.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            stream.Write(BlankPng, 0, BlankPng.Length);
            return true;
        }

        public void Recycle()
        {
        }

        public sealed class CompressFormat : Object
        {
            public static CompressFormat Png { get; } = new CompressFormat();
            public static CompressFormat Jpeg { get; } = new CompressFormat();
        }

        public sealed class Config : Object
        {
            public static Config Argb4444 { get; } = new Config();
            public static Config Argb8888 { get; } = new Config();
        }
    }

    public static class BitmapFactory
    {
        /// <summary>Missing art: a blank placeholder, or null for no resource, as on Android.</summary>
        public static Bitmap DecodeResource(Resources res, int id) => id <= 0 ? null : Bitmap.Blank(1, 1);
    }

    public class Canvas : Object
    {
        public Canvas(Bitmap bitmap)
        {
        }

        public virtual void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint)
        {
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Object
    {
        /// <summary>Placeholder drawables have no padding.</summary>
        public virtual bool GetPadding(Rect padding)
        {
            padding.Set(0, 0, 0, 0);
            return false;
        }
    }

    public class DrawableContainer : Drawable
    {
        public int SelectedIndex { get; private set; }

        public virtual bool SelectDrawable(int index)
        {
            SelectedIndex = index;
            return true;
        }
    }

    public class AnimationDrawable : DrawableContainer
    {
        public bool IsRunning { get; private set; }

        /// <summary>
        /// Start only sets IsRunning, and no frames advance, whereas Android's AnimationDrawable
        /// steps through its frames while running.
        /// </summary>
        public virtual void Start() => IsRunning = true;

        public virtual void Stop() => IsRunning = false;
    }
}
