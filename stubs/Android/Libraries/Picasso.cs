// Stand-in for the Square.Picasso binding (Picasso image loader): loads the picture from its URL on a background thread, applies the transformations and hands the bitmap to the image view or target on the UI queue; a failed load reports the error.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;

namespace Square.Picasso
{
    public interface ITransformation : Android.Runtime.IJavaObject
    {
        Bitmap Transform(Bitmap source);
        string Key { get; }
    }

    public interface ICallback : Android.Runtime.IJavaObject
    {
        void OnSuccess();
        void OnError();
    }

    public interface ITarget : Android.Runtime.IJavaObject
    {
        void OnBitmapFailed(Drawable errorDrawable);
        void OnBitmapLoaded(Bitmap bitmap, Picasso.LoadedFrom from);
        void OnPrepareLoad(Drawable placeHolderDrawable);
    }

    public sealed class MemoryPolicy : Java.Lang.Object
    {
        MemoryPolicy() { }
        public static MemoryPolicy NoCache { get; } = new MemoryPolicy();
        public static MemoryPolicy NoStore { get; } = new MemoryPolicy();
    }

    public sealed class NetworkPolicy : Java.Lang.Object
    {
        NetworkPolicy() { }
        public static NetworkPolicy NoCache { get; } = new NetworkPolicy();
        public static NetworkPolicy NoStore { get; } = new NetworkPolicy();
        public static NetworkPolicy Offline { get; } = new NetworkPolicy();
    }

    public class Picasso : Java.Lang.Object
    {
        public sealed class LoadedFrom : Java.Lang.Object
        {
            LoadedFrom() { }
            public static LoadedFrom Network { get; } = new LoadedFrom();
        }

        internal static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static readonly Picasso instance = new Picasso();

        public static Picasso With(Context context) => instance;
        public RequestCreator Load(string path)
        {
            if (path != null && path.Trim().Length == 0) throw new Java.Lang.IllegalArgumentException("Path must not be empty.");
            return new RequestCreator(path);
        }
        /// <summary>
        /// The resource id is ignored, so this load always fails on the UI queue; Picasso decodes
        /// the drawable resource.
        /// </summary>
        public RequestCreator Load(int resourceId) => new RequestCreator(null);
    }

    public class RequestCreator : Java.Lang.Object
    {
        readonly string url;
        readonly List<ITransformation> transformations = new List<ITransformation>();

        internal RequestCreator(string url) { this.url = url; }

        public RequestCreator Transform(ITransformation transformation) { transformations.Add(transformation); return this; }
        /// <summary>
        /// The caching policies, Fit, CenterCrop, Placeholder and Error all return the creator
        /// unchanged in this stub. So nothing is cached or resized, and no placeholder or error
        /// image is shown.
        /// </summary>
        public RequestCreator MemoryPolicy(MemoryPolicy policy, params MemoryPolicy[] additional) => this;
        public RequestCreator NetworkPolicy(NetworkPolicy policy, params NetworkPolicy[] additional) => this;
        public RequestCreator Fit() => this;
        public RequestCreator CenterCrop() => this;
        public RequestCreator Placeholder(int placeholderResId) => this;
        public RequestCreator Error(int errorResId) => this;

        public void Into(ImageView target) => Into(target, null);
        public void Into(ImageView target, ICallback callback) => Fetch(b => { target.SetImageBitmap(b); callback?.OnSuccess(); }, () => callback?.OnError());

        public void Into(ITarget target)
        {
            target.OnPrepareLoad(null);
            Fetch(b => target.OnBitmapLoaded(b, Picasso.LoadedFrom.Network), () => target.OnBitmapFailed(null));
        }

        void Fetch(Action<Bitmap> loaded, Action failed)
        {
            if (url == null) { Device.Queue.Post(failed, 0); return; }
            new Thread(() =>
            {
                Bitmap bitmap = null;
                try
                {
                    var bytes = Picasso.Http.GetByteArrayAsync(url).GetAwaiter().GetResult();
                    bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                    foreach (var t in transformations) if (bitmap != null) bitmap = t.Transform(bitmap);
                }
                catch (Exception) { bitmap = null; }
                Device.Queue.Post(() => { if (bitmap != null) loaded(bitmap); else failed(); }, 0);
            }).Start();
        }
    }
}
