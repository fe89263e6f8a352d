// Stand-in for Android.Provider.ContactsContract, Android.Database.ICursor and the content resolver's queries (Mono.Android): the stand-in device holds no contacts, so a query finds no rows.
using System;
using System.Collections.Generic;

namespace Android.Database
{
    public interface ICursor : Android.Runtime.IJavaObject
    {
        int Count { get; }
        bool MoveToFirst();
        bool MoveToNext();
        int GetColumnIndex(string columnName);
        string GetString(int columnIndex);
        void Close();
    }

    internal sealed class EmptyCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        public EmptyCursor(string[] columns) { this.columns = columns ?? new string[0]; }
        public int Count => 0;
        public bool MoveToFirst() => false;
        public bool MoveToNext() => false;
        public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);
        public string GetString(int columnIndex) => throw new Java.Lang.IllegalStateException("cursor has no rows");
        public void Close() { }
    }
}

namespace Android.Provider
{
    public static class ContactsContract
    {
        public static class Contacts { public static Android.Net.Uri ContentUri { get; } = Android.Net.Uri.Parse("content://com.android.contacts/contacts"); }
        public static class Data { public static Android.Net.Uri ContentUri { get; } = Android.Net.Uri.Parse("content://com.android.contacts/data"); }

        public static class CommonDataKinds
        {
            public static class Email { public const string ContentItemType = "vnd.android.cursor.item/email_v2"; }
            public static class Phone { public const string ContentItemType = "vnd.android.cursor.item/phone_v2"; }
            public static class StructuredPostal { public const string ContentItemType = "vnd.android.cursor.item/postal-address_v2"; }
            public static class StructuredName { public const string ContentItemType = "vnd.android.cursor.item/name"; }
        }
    }
}

namespace Android.Content
{
    public partial class ContentResolver
    {
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => new Android.Database.EmptyCursor(projection);
    }
}
