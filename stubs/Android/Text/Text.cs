// Stand-in for Android.Text of Mono.Android: text-change event arguments, editable and spanned text (plain strings underneath), Html.FromHtml (tags dropped), input types and filters, movement methods and spans.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int afterCount) { Text = text; Start = start; BeforeCount = before; AfterCount = afterCount; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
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

    public class SpannableString : SpannableStringBuilder
    {
        public SpannableString(string text) : base(text) { }
    }

    [Flags] public enum SpanTypes { ExclusiveExclusive = 33, InclusiveInclusive = 18 }

    [Flags] public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    public static class Html
    {
        public static ISpanned FromHtml(string source) => new SpannableStringBuilder(WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(source ?? "", @"<br\s*/?>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", "")));
        public static ISpanned FromHtml(string source, FromHtmlOptions flags) => FromHtml(source);
    }

    [Flags] public enum InputTypes { Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, NumberFlagDecimal = 8192, TextVariationPassword = 128, TextVariationEmailAddress = 32 }

    public interface IInputFilter : Android.Runtime.IJavaObject { }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }
        public int Max { get; }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : Android.Runtime.IJavaObject { }
    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod { }
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod { public static IMovementMethod Instance { get; } = new LinkMovementMethod(); }
}

namespace Android.Text.Style
{
    public class ForegroundColorSpan : Java.Lang.Object { public ForegroundColorSpan(Android.Graphics.Color color) { } }
    public class RelativeSizeSpan : Java.Lang.Object { public RelativeSizeSpan(float proportion) { } }
}
