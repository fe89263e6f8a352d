// Stand-in for Android.Text of Mono.Android: text-change event arguments, editable and spanned text (plain strings underneath), Html.FromHtml (tags dropped), input types and filters, movement methods and spans.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The before and afterCount arguments are dropped, while Mono.Android also exposes them as
        /// BeforeCount and AfterCount.
        /// </summary>
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int afterCount) { Text = text; Start = start; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public interface ISpanned : Java.Lang.ICharSequence { }
    public interface IEditable : Java.Lang.ICharSequence { }

    public class SpannableStringBuilder : Java.Lang.Object, IEditable, ISpanned
    {
        readonly string text;
        public SpannableStringBuilder(string text) { this.text = text ?? ""; }
        public char CharAt(int index) => text[index];
        public int Length() => text.Length;
        public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end) => new SpannableStringBuilder(text.Substring(start, end - start));
        public override string ToString() => text;
    }

    public static class Html
    {
        /// <summary>
        /// All tags are stripped, keeping only line breaks for br, so no styling spans result,
        /// unlike Android, which builds styled text.
        /// </summary>
        public static ISpanned FromHtml(string source) => new SpannableStringBuilder(WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(source ?? "", @"<br\s*/?>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", "")));
    }

    [Flags] public enum InputTypes { Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, NumberFlagDecimal = 8192, TextVariationPassword = 128, TextVariationEmailAddress = 32 }

    public interface IInputFilter : Android.Runtime.IJavaObject { }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : Android.Runtime.IJavaObject { }
    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod { }
}

namespace Android.Text.Style
{
    public class ForegroundColorSpan : Java.Lang.Object { public ForegroundColorSpan(Android.Graphics.Color color) { } }
    public class RelativeSizeSpan : Java.Lang.Object { public RelativeSizeSpan(float proportion) { } }
}
