// Stand-in for the text widgets of Mono.Android (Android.Widget TextView, EditText, Button, CompoundButton, CheckBox, RadioButton, Switch, ImageView, ImageButton, ProgressBar): they hold their text, checked state and look, and raise their events.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }

        string text = "";

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public virtual string Text
        {
            get => text;
            set
            {
                value ??= "";
                var old = text;
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, old.Length, value.Length));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new SpannableStringBuilder(value)));
            }
        }

        public int Length() => Text.Length;
        public string Hint { get; set; }
        public Typeface Typeface { get; set; }
        public float TextSize { get; set; } = 14;
        public GravityFlags Gravity { get; set; }
        public PaintFlags PaintFlags { get; set; }
        public InputTypes InputType { get; set; }
        public ImeAction ImeOptions { get; set; }
        public IMovementMethod MovementMethod { get; set; }

        public void SetText(string value, BufferType type) => Text = value;
        public void SetText(Java.Lang.ICharSequence value, BufferType type) => Text = value?.ToString();
        public void SetText(int resid) => Text = Context.GetString(resid);
        public void SetText(char[] chars, int start, int len) => Text = new string(chars, start, len);
        /// <summary>
        /// Colours are ignored here, as are the single-line, minimum-size, all-caps and cursor
        /// calls below; Android applies each of them to the view.
        /// </summary>
        public void SetTextColor(Color color) { }
        public void SetHintTextColor(Color color) { }
        /// <summary>
        /// The unit is ignored and the size is kept as given; Android converts it, so its TextSize
        /// reads back in pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        /// <summary>
        /// The style is dropped here; Android applies it, faking bold or italic that the typeface
        /// lacks.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;
        public void SetTypeface(Typeface tf) => Typeface = tf;
        public void SetSingleLine(bool singleLine) { }
        public void SetSingleLine() { }
        public void SetMinLines(int minLines) { }
        public void SetMinHeight(int minHeight) { }
        public void SetMinWidth(int minPixels) { }
        public void SetAllCaps(bool allCaps) { }
        public void SetCursorVisible(bool visible) { }
        /// <summary>
        /// Filters are ignored in this stub; Android applies them to both typed and set text.
        /// </summary>
        public void SetFilters(IInputFilter[] filters) { }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        internal override string ScreenText => Text.Length > 0 ? Text : Hint != null ? "(" + Hint + ")" : null;
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = FocusableInTouchMode = Clickable = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = FocusableInTouchMode = Clickable = true; }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Focusable = FocusableInTouchMode = Clickable = true; }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Focusable = FocusableInTouchMode = Clickable = true; }

        /// <summary>
        /// Does nothing here; Android moves the cursor and throws for an index outside the text.
        /// </summary>
        public void SetSelection(int index) { }
        public void SetSelection(int start, int stop) { }
        public void SelectAll() { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; }
    }

    public class CompoundButton : Button
    {
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }

        bool isChecked;

        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        internal void Toggle() => Checked = !Checked;

        // A tap toggles the button, then clicks it (a checked radio button stays checked).
        public override bool PerformClick()
        {
            // Android toggles even a disabled button and returns whether a click listener ran;
            // this stub returns false when disabled and true otherwise.
            if (!Enabled) return false;
            if (!(this is RadioButton && Checked)) Toggle();
            base.PerformClick();
            return true;
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        // Checking a button of a RadioGroup unchecks the others of that group.
        public override bool Checked
        {
            get => base.Checked;
            set
            {
                base.Checked = value;
                if (value && Parent is RadioGroup group)
                    for (int i = 0; i < group.ChildCount; i++) if (group.GetChildAt(i) is RadioButton other && other != this) other.Checked = false;
            }
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ImageView : View
    {
        public enum ScaleType { Center, CenterCrop, CenterInside, FitCenter, FitXy, Matrix }

        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable { get; private set; }
        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(bm);
        // A drawable resource is a picture (missing art is a blank one), as SetImageResource gives for a bitmap on Android.
        public void SetImageResource(int resId) => Drawable = new BitmapDrawable(Bitmap.CreateBitmap(1, 1, Bitmap.Config.Argb8888));
        /// <summary>
        /// Any URI gives an empty drawable here; Android decodes the picture it points to.
        /// </summary>
        public void SetImageURI(Android.Net.Uri uri) => Drawable = uri == null ? null : new Drawable();
        public void SetScaleType(ScaleType scaleType) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public int Max { get; set; } = 100;
    }
}
