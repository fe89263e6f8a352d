/*
 * Binds a list of CustomFormSubmit intake forms to list rows, reusing the add-on row layout and
 * the same holder pattern. A recycled row's cached views are taken from Tag; a new row is inflated
 * and its views cached. GetView sets the name, the selection icon and the type-specific arrow and
 * background through an if/else chain with a fallback, so every Type resets both values. The check
 * icon's visibility follows the owning IntakeFormActivity's IsEditable and ServiceId. Four private
 * helpers rebuild a LinearLayout with one icon-and-text row per form option.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Java.Lang;

namespace PrideRio.Droid
{
    public class CustomAdapterForIntakeForm : BaseAdapter<CustomFormSubmit>
    {
        public LayoutInflater inflater;
        public IntakeFormActivity context;
        public List<CustomFormSubmit> IntakeFormList;
        public List<CustomFormSubmit> FilterList;
        Typeface icomoon_font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets,
                                          "fonts/icomoon.ttf");

        public CustomAdapterForIntakeForm(IntakeFormActivity context, int resource, List<CustomFormSubmit> IntakeFormList) : base()
        {
            this.context = context;
            this.IntakeFormList = IntakeFormList;
            // FilterList and IntakeFormList point at the same list object, so changing one changes
            // the other.
            FilterList = IntakeFormList;
            this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

        }
        public override CustomFormSubmit this[int index]
        {
            get
            {
                return IntakeFormList[index];
            }
        }
        /// <summary>
        /// Uses the position as the id, so ids are not stable when the list changes.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get
            {
                return IntakeFormList.Count;
            }
        }

        public CustomFormSubmit getItem(int position)
        {
            return IntakeFormList[position];
        }

        /// <summary>
        /// The icon font for the option rows built by RadioLayout, CheckBoxLayout and ListLayout;
        /// the row views built in GetView use icomoon_font.
        /// </summary>
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets,
                                                  "fonts/fontawesome-webfont.ttf");

        /// <summary>
        /// The view may be a recycled row showing an earlier form, so every displayed property is
        /// set again below.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            IntakeFormViewHolder holder = null;
            CustomFormSubmit customForm = this[position];

            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.addon_item_listview, null, true);
                holder = new IntakeFormViewHolder();

                holder.TitleText = view.FindViewById(Resource.Id.title_of_addon_tv) as TextView;
                holder.CheckedView = view.FindViewById(Resource.Id.plus_or_check_addon_tv) as TextView;
                holder.CircleView = view.FindViewById(Resource.Id.arrow_right_addon_tv) as TextView;
                holder.DeleteButton = view.FindViewById(Resource.Id.delete_addon_btn) as Button;
                holder.OtherLayout = view.FindViewById(Resource.Id.empty_addon_layout) as LinearLayout;

                holder.OtherLayout.Orientation = Android.Widget.Orientation.Vertical;
                holder.CircleView.Typeface = icomoon_font;
                holder.CheckedView.Typeface = icomoon_font;
                holder.DeleteButton.Typeface = icomoon_font;
                // Storing the holder in Tag lets the else branch reuse the cached child views
                // without looking them up again.
                view.Tag = holder;
            }
            else
                holder = (IntakeFormViewHolder)view.Tag;

            //set title
            holder.TitleText.Text = FormatHelper.ProperCase(customForm.Name);

            //set checked image
            if (customForm.IsSelected)
            {
                holder.CheckedView.SetTextColor(Color.ParseColor("#17a2c4"));
                holder.CheckedView.SetText(Resource.String.icon_circle_check);
            }
            else
            {
                holder.CheckedView.SetTextColor(Color.ParseColor("#b0b0b0"));
                holder.CheckedView.SetText(Resource.String.icon_circle_plus);
            }

            //set type of addons
            if (customForm.Type == "HEADING")
            {
                holder.CircleView.Visibility = ViewStates.Gone;
                holder.TitleText.SetBackgroundResource(0);
            }
            else
          if (customForm.Type == "LIST")
            {
                holder.CircleView.Visibility = ViewStates.Gone;
                holder.TitleText.SetBackgroundResource(Resource.Drawable.background_listview);
            }
            else
            if (customForm.Type == "CHECKBOX" || customForm.Type == "CHECK BOX")
            {
                holder.CircleView.Visibility = ViewStates.Visible;
                holder.TitleText.SetBackgroundResource(0);
            }
            else
            {
                holder.CircleView.Visibility = ViewStates.Gone;
                holder.TitleText.SetBackgroundResource(Resource.Drawable.background_listview);
            }

            holder.DeleteButton.Visibility = ViewStates.Visible;

            // Example: IsEditable true and ServiceId 3 shows the check icon; ServiceId 0, or
            // IsEditable false, makes it Invisible, keeping its layout space.
            if (context.IsEditable)
            {
                if (context.ServiceId != 0)
                {
                    holder.CheckedView.Visibility = ViewStates.Visible;
                }
                else
                {
                    holder.CheckedView.Visibility = ViewStates.Invisible;
                }

            }
            else
            {
                holder.CheckedView.Visibility = ViewStates.Invisible;
            }

            // A fresh listener per bind ties the delete button to the form now shown in this
            // possibly recycled row.
            holder.DeleteButton.SetOnClickListener(new CustomFormDeleteButtonClick(context, customForm));

            return view;
        }


        /// <summary>
        /// Clears the layout, then adds one horizontal row per entry in Options: an indented circle
        /// icon drawn in the icon font, followed by the option text. Three options give three rows
        /// of two TextViews each. A null Options throws when the foreach starts.
        /// </summary>
        private void RadioLayout(LinearLayout layout, CustomFormSubmit addOn)
        {
            layout.RemoveAllViews();

            foreach (var op in addOn.Options)
            {
                LinearLayout linear = new LinearLayout(Android.App.Application.Context);
                linear.Orientation = Android.Widget.Orientation.Horizontal;

                TextView circle = new TextView(Android.App.Application.Context);
                circle.SetText(Resource.String.icon_circle);
                circle.Typeface = font;
                circle.SetTextColor(Color.ParseColor("#c0c0c0"));
                // Padding values are raw pixels; the 120-pixel left padding indents the icon under
                // the title, and the 15-pixel left padding on the text separates it from the icon.
                circle.SetPadding(120, 0, 0, 10);
                circle.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

                linear.AddView(circle);

                TextView txtValues = new TextView(Android.App.Application.Context);

                txtValues.Text = op;
                txtValues.SetPadding(15, 0, 0, 10);
                txtValues.SetTextColor(Color.ParseColor("#c0c0c0"));
                txtValues.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

                linear.AddView(txtValues);

                layout.AddView(linear);
            }
        }
        /// <summary>
        /// Same row structure as RadioLayout with a checkbox icon instead of a circle; the layout
        /// is emptied first, so calling it again does not duplicate rows.
        /// </summary>
        private void CheckBoxLayout(LinearLayout layout, CustomFormSubmit addOn)
        {
            layout.RemoveAllViews();

            foreach (var op in addOn.Options)
            {
                LinearLayout linear = new LinearLayout(Android.App.Application.Context);
                linear.Orientation = Android.Widget.Orientation.Horizontal;

                TextView circle = new TextView(Android.App.Application.Context);
                circle.SetText(Resource.String.icon_check_box);
                circle.Typeface = font;
                circle.SetTextColor(Color.ParseColor("#c0c0c0"));
                circle.SetPadding(120, 0, 0, 10);
                circle.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

                linear.AddView(circle);

                TextView txtValues = new TextView(Android.App.Application.Context);

                txtValues.Text = op;
                txtValues.SetPadding(15, 0, 0, 10);
                txtValues.SetTextColor(Color.ParseColor("#c0c0c0"));
                txtValues.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
                linear.AddView(txtValues);

                layout.AddView(linear);
            }
        }

        /// <summary>
        /// Headings have no options, so the layout is only emptied.
        /// </summary>
        private void HeadingLayout(LinearLayout layout)
        {
            layout.RemoveAllViews();
        }

        /// <summary>
        /// Same structure as the other option builders, using a right-arrow icon for each option
        /// row.
        /// </summary>
        private void ListLayout(LinearLayout layout, CustomFormSubmit addOn)
        {
            layout.RemoveAllViews();

            foreach (var op in addOn.Options)
            {
                LinearLayout linear = new LinearLayout(Android.App.Application.Context);
                linear.Orientation = Android.Widget.Orientation.Horizontal;

                TextView circle = new TextView(Android.App.Application.Context);
                circle.SetText(Resource.String.icon_arrow_right);
                circle.Typeface = font;
                circle.SetTextColor(Color.ParseColor("#c0c0c0"));
                circle.SetPadding(120, 0, 0, 10);
                circle.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

                linear.AddView(circle);

                TextView txtValues = new TextView(Android.App.Application.Context);
                txtValues.Text = op;
                txtValues.SetPadding(15, 0, 0, 10);
                txtValues.SetTextColor(Color.ParseColor("#c0c0c0"));
                txtValues.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
                linear.AddView(txtValues);

                layout.AddView(linear);
            }
        }
    }

    /// <summary>
    /// Java-backed click listener holding the activity and one form; a click asks the activity to
    /// show the delete confirmation for that form.
    /// </summary>
    internal class CustomFormDeleteButtonClick : Java.Lang.Object, View.IOnClickListener
    {

        private IntakeFormActivity activity;
        private CustomFormSubmit customForm;

        public CustomFormDeleteButtonClick(IntakeFormActivity activity, CustomFormSubmit customForm)
        {
            this.customForm = customForm;
            this.activity = activity;
        }

        public void OnClick(View v)
        {
            activity.ShowMessageDialogForIntakeForm("Delete Intake Form?", customForm);
        }
    }

    /// <summary>
    /// Cached child views of one inflated row, kept in View.Tag, which requires a Java.Lang.Object.
    /// </summary>
    internal class IntakeFormViewHolder : Java.Lang.Object
    {
        public TextView TitleText;
        public Button DeleteButton;
        public LinearLayout OtherLayout;
        public TextView CheckedView;
        public TextView CircleView;
    }
}
