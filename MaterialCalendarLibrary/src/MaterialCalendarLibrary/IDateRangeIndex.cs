/*
 * Binds a Java index over a range of calendar days. Count gives its size, GetItem maps a position
 * to a CalendarDay, and IndexOf maps a day back to its position.
 */
using System;
using Android.Runtime;
using Object = Java.Lang.Object;

namespace MaterialCalendarLibrary
{
	[global::Android.Runtime.Register("com/dorberel/materialcalendarview/DateRangeIndex", "", "MaterialCalendarLibrary.IDateRangeIndexInvoker")]
	public partial interface IDateRangeIndex : global::Java.Lang.IObject
	{
		/// <summary>
		/// Bound as a get-only property because the Java getter is getCount with the signature ()I.
		/// </summary>
		int Count {
			[global::Android.Runtime.Register ("getCount", "()I", "GetGetCountHandler:MaterialCalendarLibrary.IDateRangeIndexInvoker, MaterialCalendarLibrary")]
			get;
		}

		/// <summary>
		/// Positions are ints. The valid range and the result outside it are not defined by this
		/// interface.
		/// </summary>
		[global::Android.Runtime.Register ("getItem", "(I)Lcom/dorberel/materialcalendarview/CalendarDay;", "GetGetItem_IHandler:MaterialCalendarLibrary.IDateRangeIndexInvoker, MaterialCalendarLibrary")]
		global::MaterialCalendarLibrary.CalendarDay GetItem (int p0);

		/// <summary>
		/// Inverse of GetItem. What it returns for a day outside the range is not set here.
		/// </summary>
		[global::Android.Runtime.Register ("indexOf", "(Lcom/dorberel/materialcalendarview/CalendarDay;)I", "GetIndexOf_Lcom_dorberel_materialcalendarview_CalendarDay_Handler:MaterialCalendarLibrary.IDateRangeIndexInvoker, MaterialCalendarLibrary")]
		int IndexOf (global::MaterialCalendarLibrary.CalendarDay p0);
	}
}
