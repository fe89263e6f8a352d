using System;
using Android.Runtime;

namespace MaterialCalendarLibrary
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.dorberel.materialcalendarview']/interface[@name='OnMonthChangedListener']"
	[global::Android.Runtime.Register("com/dorberel/materialcalendarview/OnMonthChangedListener", "", "MaterialCalendarLibrary.IOnMonthChangedListenerInvoker")]
	public partial interface IOnMonthChangedListener : global::Java.Lang.IObject
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/interface[@name='OnMonthChangedListener']/method[@name='onMonthChanged' and count(parameter)=2 and parameter[1][@type='com.dorberel.materialcalendarview.MaterialCalendarView'] and parameter[2][@type='com.dorberel.materialcalendarview.CalendarDay']]"
		[global::Android.Runtime.Register ("onMonthChanged", "(Lcom/dorberel/materialcalendarview/MaterialCalendarView;Lcom/dorberel/materialcalendarview/CalendarDay;)V", "GetOnMonthChanged_Lcom_dorberel_materialcalendarview_MaterialCalendarView_Lcom_dorberel_materialcalendarview_CalendarDay_Handler:MaterialCalendarLibrary.IOnMonthChangedListenerInvoker, MaterialCalendarLibrary")]
		void OnMonthChanged (global::MaterialCalendarLibrary.MaterialCalendarView p0, global::MaterialCalendarLibrary.CalendarDay p1);
	}
}
