/*
 * A TextView that shrinks its font to fit its box and can share the chosen size with other views
 * of the same kind. The measure, size-change and text-change callbacks call RefitText, which
 * binary-searches a pixel size between 2 and MaxTextSize and applies it only when it moved by more
 * than half a pixel. Each applied size is published in a message carrying SizeMatchKey, and other
 * views with the same key adopt it on the main thread. Initialize makes the subscription,
 * detaching drops it and reattaching renews it. Only views given a key subscribe or publish.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using MelreNex.US.Messages;
using Java.Lang;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Android.US
{
    public class FontFitTextView : TextView
    {
        /// <summary>
        /// The full Latin alphabet is measured for glyph height, so the height test does not depend
        /// on which letters the current text contains.
        /// </summary>
        private const string TextMeasure = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// Only 88% of the padded content height counts as room for the alphabet's glyph bounds.
        /// </summary>
        private const double TextHeightScale = 0.88;

        public class FontFitTextViewSizeChangedMessage : MvxMessage, IDontTrackMessage
        {
            public FontFitTextViewSizeChangedMessage(string key, float textSize, object sender) : base(sender)
            {
                TextSize = textSize;
                Key = key;
            }

            public string Key { get; private set; }

            public float TextSize { get; private set; }
        }

        public FontFitTextView(Context context)
            : base(context)
        {
            Initialize();
        }

        public FontFitTextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // MaxTextSize and SizeMatchKey are read from XML before Initialize runs, because
            // Initialize subscribes only when a key is present. A missing maxTextSize gives 0, and
            // RefitText then does nothing.
            TypedArray styledAttrs = context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.FontFitTextView, 0, 0);

            MaxTextSize = styledAttrs.GetDimension(Resource.Styleable.FontFitTextView_maxTextSize, 0);
            SizeMatchKey = styledAttrs.GetString(Resource.Styleable.FontFitTextView_sizeMatchKey);

            Initialize();
        }

        public FontFitTextView(IntPtr intPtr, global::Android.Runtime.JniHandleOwnership handle)
            : base(intPtr, handle)
        {
            Initialize();
        }

        private void Initialize()
        {
            if (SizeMatchKey == null)
                return;

            _mvxMessenger = Mvx.Resolve<IMvxMessenger>();
            _subscriptionToken = _mvxMessenger.SubscribeOnMainThread<FontFitTextViewSizeChangedMessage>(message =>
            {
                // Skips its own messages, messages with other keys, and sizes the view already
                // has, so views do not react to echoes.
                if (message.Sender != this && message.Key == SizeMatchKey && System.Math.Abs(message.TextSize - TextSize) > float.Epsilon)
                    OnFontSizeChange(message);
            });
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // _mvxMessenger is set only by an Initialize call that had a key, so this renews the
            // subscription dropped in OnDetachedFromWindow.
            if (_subscriptionToken == null && _mvxMessenger != null)
                Initialize();
        }

        protected override void OnDetachedFromWindow()
        {
            if (_subscriptionToken != null)
            {
                _subscriptionToken.Dispose();
                _subscriptionToken = null;
            }
            base.OnDetachedFromWindow();
        }

        private void OnFontSizeChange(FontFitTextViewSizeChangedMessage message)
        {
            SetTextSize(ComplexUnitType.Px, message.TextSize);
        }

        private void PublishTextSizeMessage()
        {
            if (_mvxMessenger != null)
                _mvxMessenger.Publish(new FontFitTextViewSizeChangedMessage(SizeMatchKey, TextSize, this));
        }

        public float MaxTextSize { get; set; }

        public string SizeMatchKey { get; set; }

        /// <summary>
        /// MinValue makes the first computed size differ by more than 0.5, so it is always applied.
        /// </summary>
        private float _lastCalcTextSize = float.MinValue;
        private MvxSubscriptionToken _subscriptionToken;
        private IMvxMessenger _mvxMessenger;

        private void RefitText(string text, int textWidth, int textHeight)
        {
            if (textWidth <= 0 || textHeight <= 0 || MaxTextSize <= 0)
                return;

            int availableWidth = textWidth - PaddingLeft - PaddingRight;
            // For example, a height of 100 px with 10 px top and bottom padding gives (100 - 20) *
            // 0.88 = 70.4, converted to 70.
            int availableHeight = Convert.ToInt32((textHeight - PaddingTop - PaddingBottom) * TextHeightScale);

            float best = MaxTextSize;
            float low = 2;

            using (Paint localPaint = new Paint())
            {
                localPaint.Set(Paint);

                // best is the upper bound and low the largest size known to fit. With MaxTextSize
                // 40, next is 21: if it fits, low becomes 21, otherwise best becomes 21. Each step
                // halves the gap until it is 0.5 or less.
                while ((best - low) > 0.5f)
                {
                    float next = (best + low) / 2;
                    localPaint.TextSize = next;

                    var bounds = new Rect();
                    localPaint.GetTextBounds(TextMeasure, 0, TextMeasure.Length, bounds);
                    int calcHeight = bounds.Height();

                    // A size fails when the text is at least as wide as the room or the alphabet
                    // sample is at least as tall as the scaled height.
                    if (localPaint.MeasureText(text) >= availableWidth || calcHeight >= availableHeight)
                        best = next;
                    else
                        low = next;
                }

                // low, the largest size that fit, is applied and broadcast only when it differs
                // from the last result by more than half a pixel. This keeps repeated layout
                // passes from resetting and republishing nearly equal sizes.
                if (System.Math.Abs(_lastCalcTextSize - low) > 0.5f)
                {
                    SetTextSize(ComplexUnitType.Px, low);
                    _lastCalcTextSize = low;
                    PublishTextSizeMessage();
                }
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            int width = MeasureSpec.GetSize(widthMeasureSpec);
            // Width comes from the parent's measure spec and height from the base measurement just
            // taken.
            int height = MeasuredHeight;

            RefitText(Text, width, height);
            SetMeasuredDimension(width, height);
        }

        protected override void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
            // Width and Height are 0 before the first layout, so RefitText returns early until
            // then.
            RefitText(text.ToString(), Width, Height);
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            if (w != oldw || h != oldh)
                RefitText(Text, w, h);
        }
    }
}
