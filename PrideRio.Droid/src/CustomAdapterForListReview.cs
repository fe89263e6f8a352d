using Android.Views;
using Android.Widget;

using System;
using Android.Graphics;
using Java.Lang;
using Android.Net;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;

using Exception = System.Exception;
using PrideRio.Core.Data.Models;
using static Android.App.ActionBar;
using Android.App;
using TalreRia.Core;
using PrideRio.Droid;

/// <summary>
/// Runnable that loads a review's customer picture and sets it on the row's image view. Run does
/// the download on the calling thread and posts the view update to the UI thread.
/// </summary>
public class ImplementRunnable : Java.Lang.Object, IRunnable
{
    Review _review;
    ViewHolderForReviews _holder;
    CustomAdapterForReviews _adapter;

    public ImplementRunnable(Review review, ViewHolderForReviews holder, CustomAdapterForReviews adapter)
    {
        _review = review;
        _adapter = adapter;
        _holder = holder;
    }

    void IRunnable.Run()
    {
        // A null bitmap leaves whatever image the holder already shows, so a recycled row can keep
        // the previous reviewer's picture.
        Bitmap imageBitmap = _adapter.GetImageBitmapFromUrlWithCircle(_review.CustomerProfilePicture);

        if (imageBitmap != null)
        {
            _holder.logoImage.Post(() => _holder.logoImage.SetImageBitmap(imageBitmap));
        }
    }
}
/// <summary>
/// Holder for one review row's views, stored so recycled rows skip the view lookups.
/// </summary>
public class ViewHolderForReviews : Java.Lang.Object
{

    public TextView ratingText, ReviewDateText, commentText, commentTextImage, customerTextImage, moreButton, replyButton, ReplyTextImage, customerText;
    public ImageView logoImage;
    public RelativeLayout reviewRelativeLayout;
    public LinearLayout reviewLinearLayout, replyLinearLayout;
}
