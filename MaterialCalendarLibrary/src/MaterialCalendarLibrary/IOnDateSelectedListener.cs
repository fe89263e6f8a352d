using System;
using Android.Runtime;

namespace MaterialCalendarLibrary
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.dorberel.materialcalendarview']/interface[@name='OnDateSelectedListener']"
	[global::Android.Runtime.Register("com/dorberel/materialcalendarview/OnDateSelectedListener", "", "MaterialCalendarLibrary.IOnDateSelectedListenerInvoker")]
	public partial interface IOnDateSelectedListener : global::Java.Lang.IObject
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/interface[@name='OnDateSelectedListener']/method[@name='onDateSelected' and count(parameter)=3 and parameter[1][@type='com.dorberel.materialcalendarview.MaterialCalendarView'] and parameter[2][@type='com.dorberel.materialcalendarview.CalendarDay'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register ("onDateSelected", "(Lcom/dorberel/materialcalendarview/MaterialCalendarView;Lcom/dorberel/materialcalendarview/CalendarDay;Z)V", "GetOnDateSelected_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Lcom_dorberel_materialcalendarview_CalendarDay_ZHandler:MaterialCalendarLibrary.IOnDateSelectedListenerInvoker, MaterialCalendarLibrary")]
		void OnDateSelected (global::MaterialCalendarLibrary.MaterialCalendarView p0, global::MaterialCalendarLibrary.CalendarDay p1, bool p2);
	}
}
