using System;
using Android.Runtime;

namespace MaterialCalendarLibrary
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.dorberel.materialcalendarview']/interface[@name='OnRangeSelectedListener']"
	[global::Android.Runtime.Register("com/dorberel/materialcalendarview/OnRangeSelectedListener", "", "MaterialCalendarLibrary.IOnRangeSelectedListenerInvoker")]
	public partial interface IOnRangeSelectedListener : global::Java.Lang.IObject
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/interface[@name='OnRangeSelectedListener']/method[@name='onRangeSelected' and count(parameter)=2 and parameter[1][@type='com.dorberel.materialcalendarview.MaterialCalendarView'] and parameter[2][@type='java.util.List&lt;com.dorberel.materialcalendarview.CalendarDay&gt;']]"
		[global::Android.Runtime.Register ("onRangeSelected", "(Lcom/dorberel/materialcalendarview/MaterialCalendarView;Ljava/util/List;)V", "GetOnRangeSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Ljava_util_List_Handler:MaterialCalendarLibrary.IOnRangeSelectedListenerInvoker, MaterialCalendarLibrary")]
		void OnRangeSelected (global::MaterialCalendarLibrary.MaterialCalendarView p0, global::System.Collections.Generic.IList<global::MaterialCalendarLibrary.CalendarDay> p1);
	}
}
