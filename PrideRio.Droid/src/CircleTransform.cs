/*
 * Picasso transformation that cuts the largest centred square out of a bitmap and paints it
 * through a shader as a circle on a new bitmap of the same side.
 */
using System;
using Android.Graphics;
using Square.Picasso;

namespace PrideRio.Droid
{
    /// <summary>
    /// Picasso transformation that crops a picture to a circle (profile pictures, logos).
    /// </summary>
    public class CircleTransform : Java.Lang.Object, ITransformation
    {
        public Bitmap Transform(Bitmap source)
        {
            int size = Math.Min(source.Width, source.Height);

            // The largest centred square of the picture is cut out first.
            int x = (source.Width - size) / 2;
            // E.g. a 400×300 picture gives size 300, x 50 and y 0.
            int y = (source.Height - size) / 2;

            Bitmap squaredBitmap = Bitmap.CreateBitmap(source, x, y, size, size);
            // CreateBitmap can hand back the source itself when no cut is needed, so the source is
            // recycled only when a new bitmap was made.
            if (squaredBitmap != source)
            {
                source.Recycle();
            }

            // A null config falls back to ARGB_8888, which keeps an alpha channel for the
            // transparent corners outside the circle.
            Bitmap bitmap = Bitmap.CreateBitmap(size, size, source.GetConfig() ?? Bitmap.Config.Argb8888);

            Canvas canvas = new Canvas(bitmap);
            Paint paint = new Paint();
            BitmapShader shader = new BitmapShader(squaredBitmap, Shader.TileMode.Clamp, Shader.TileMode.Clamp);
            paint.SetShader(shader);
            paint.AntiAlias = true;

            // The radius is half the side, e.g. 150 for size 300, with the centre at (r, r).
            float r = size / 2f;
            canvas.DrawCircle(r, r, r, paint);

            squaredBitmap.Recycle();
            return bitmap;
        }

        /// <summary>
        /// Picasso uses Key to tell transformations apart in its cache; every instance returns the
        /// same constant.
        /// </summary>
        public string Key
        {
            get { return "circle"; }
        }
    }
}
