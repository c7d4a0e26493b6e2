/*
 * Multi-binding converter that picks the fill for a calendar day from that day's employer events
 * and ten visibility toggles. It drops events whose toggle is off and returns null when none
 * remain. When every remaining event shares one type, it returns a named brush resource; otherwise
 * it builds a diagonal striped gradient with one band per distinct event type. Brushes and colours
 * are looked up by name in the application resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Employers.Calendar
{
	public class YearViewControl_EventsToBrushConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Expects exactly 11 values: the event list at index 0 and the ten toggles at 1 to 10,
			// in the order read below; any other count gives null, so no fill.
			if (values == null || values.Length != 11)
			{
				return null;
			}

			var eventsCountSource = values[0] as List<EmployerEvent>;
			if (eventsCountSource == null || eventsCountSource.Count == 0)
			{
				return null;
			}

			bool reminder = (bool) values[1];
			bool birthday = (bool) values[2];
			bool annualLeave = (bool) values[3];
			bool unpaidLeave = (bool) values[4];
			bool absence = (bool) values[5];
			bool strike = (bool) values[6];
			bool sickness = (bool) values[7];
			bool parenting = (bool) values[8];
			bool userDefinedLeave = (bool) values[9];
			bool other = (bool) values[10];

			// Filtering works on a copy, so the bound source list is left unchanged.
			var events = eventsCountSource.ToList();

			if (!reminder)
			{
				events.RemoveAll(e => e.Type == EmployerEventType.Reminder);
			}

			if (!birthday)
			{
				events.RemoveAll(e => e.Type == EmployerEventType.Birthday);
			}

			if (!annualLeave)
			{
				events.RemoveAll(e => e.Type == EmployerEventType.AnnualLeave);
			}

			if (!unpaidLeave)
			{
				events.RemoveAll(e => e.Type == EmployerEventType.UnpaidLeave);
			}

			if (!absence)
			{
				events.RemoveAll(e => e.Type == EmployerEventType.Absence);
			}

			if (!strike)
			{
				events.RemoveAll(e => e.Type == EmployerEventType.OnStrike);
			}

			if (!sickness)
			{
				events.RemoveAll(e => e.Type == EmployerEventType.SickLeave);
			}

			if (!parenting)
			{
				events.RemoveAll(e => e.Type == EmployerEventType.ParentingLeave);
			}

			// One toggle hides all nine user-defined leave types together.
			if (!userDefinedLeave)
			{
				events.RemoveAll(e => e.Type == EmployerEventType.UserDefinedLeave1);
				events.RemoveAll(e => e.Type == EmployerEventType.UserDefinedLeave2);
				events.RemoveAll(e => e.Type == EmployerEventType.UserDefinedLeave3);
				events.RemoveAll(e => e.Type == EmployerEventType.UserDefinedLeave4);
				events.RemoveAll(e => e.Type == EmployerEventType.UserDefinedLeave5);
				events.RemoveAll(e => e.Type == EmployerEventType.UserDefinedLeave6);
				events.RemoveAll(e => e.Type == EmployerEventType.UserDefinedLeave7);
				events.RemoveAll(e => e.Type == EmployerEventType.UserDefinedLeave8);
				events.RemoveAll(e => e.Type == EmployerEventType.UserDefinedLeave9);
			}

			if (!other)
			{
				events.RemoveAll(e => e.Type == EmployerEventType.Other);
			}

			if (events.Count == 0)
			{
				return null;
			}

			// Each check requires every remaining event to share one type, so at most one check
			// can match and their order does not change the result.
			if (events.TrueForAll(e => e.Type == EmployerEventType.Reminder))
			{
				return Application.Current.FindResource("ReminderBrush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.Birthday))
			{
				return Application.Current.FindResource("BirthdayBrush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.AnnualLeave))
			{
				// The PartDay variant is used only when every event has a Subtitle: two annual
				// leave events that both have subtitles give "PartDayAnnualLeaveBrush", but if one
				// lacks a subtitle the key is "AnnualLeaveBrush". Reminder, birthday, sickness,
				// parenting and other events have no part-day variant.
				return Application.Current.FindResource((events.TrueForAll(e => e.Subtitle != null) ? "PartDay" : string.Empty) + "AnnualLeaveBrush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.UnpaidLeave))
			{
				return Application.Current.FindResource((events.TrueForAll(e => e.Subtitle != null) ? "PartDay" : string.Empty) + "UnpaidLeaveBrush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.Absence))
			{
				return Application.Current.FindResource((events.TrueForAll(e => e.Subtitle != null) ? "PartDay" : string.Empty) + "AbsenceBrush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.OnStrike))
			{
				return Application.Current.FindResource((events.TrueForAll(e => e.Subtitle != null) ? "PartDay" : string.Empty) + "OnStrikeBrush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.SickLeave))
			{
				return Application.Current.FindResource("SickLeaveBrush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.ParentingLeave))
			{
				return Application.Current.FindResource("ParentingLeaveBrush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.UserDefinedLeave1))
			{
				return Application.Current.FindResource((events.TrueForAll(e => e.Subtitle != null) ? "PartDay" : string.Empty) + "UserDefinedLeave1Brush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.UserDefinedLeave2))
			{
				return Application.Current.FindResource((events.TrueForAll(e => e.Subtitle != null) ? "PartDay" : string.Empty) + "UserDefinedLeave2Brush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.UserDefinedLeave3))
			{
				return Application.Current.FindResource((events.TrueForAll(e => e.Subtitle != null) ? "PartDay" : string.Empty) + "UserDefinedLeave3Brush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.UserDefinedLeave4))
			{
				return Application.Current.FindResource((events.TrueForAll(e => e.Subtitle != null) ? "PartDay" : string.Empty) + "UserDefinedLeave4Brush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.UserDefinedLeave5))
			{
				return Application.Current.FindResource((events.TrueForAll(e => e.Subtitle != null) ? "PartDay" : string.Empty) + "UserDefinedLeave5Brush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.UserDefinedLeave6))
			{
				return Application.Current.FindResource((events.TrueForAll(e => e.Subtitle != null) ? "PartDay" : string.Empty) + "UserDefinedLeave6Brush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.UserDefinedLeave7))
			{
				return Application.Current.FindResource((events.TrueForAll(e => e.Subtitle != null) ? "PartDay" : string.Empty) + "UserDefinedLeave7Brush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.UserDefinedLeave8))
			{
				return Application.Current.FindResource((events.TrueForAll(e => e.Subtitle != null) ? "PartDay" : string.Empty) + "UserDefinedLeave8Brush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.UserDefinedLeave9))
			{
				return Application.Current.FindResource((events.TrueForAll(e => e.Subtitle != null) ? "PartDay" : string.Empty) + "UserDefinedLeave9Brush");
			}

			if (events.TrueForAll(e => e.Type == EmployerEventType.Other))
			{
				return Application.Current.FindResource("OtherEventBrush");
			}

			// Reached when the remaining events are of mixed types, or of a single type not
			// checked above.
			var eventTypes = events.Select(e => e.Type).Distinct().ToList();
			if (eventTypes.Count == 0)
			{
				return null;
			}

			// StartPoint (0,0) to EndPoint (1,1) runs the bands diagonally from the top-left to
			// the bottom-right of the filled area.
			var brush = new LinearGradientBrush
			{
				StartPoint = new Point(0, 0),
				EndPoint = new Point(1, 1)
			};

			double stop = 0;
			// With three types, step is 1/3 and the stop pairs are (0, 1/3), (1/3, 2/3) and (2/3,
			// 1); adding each colour at both ends of its range gives solid bands with hard edges
			// instead of a blend.
			double step = 1d / eventTypes.Count;

			foreach (var eventType in eventTypes)
			{
				// The key is the enum name plus "Color", for example "SickLeaveColor";
				// FindResource throws if no such resource exists, so each type that can reach this
				// point needs one.
				var color = (Color) Application.Current.FindResource(eventType + "Color");

				brush.GradientStops.Add(new GradientStop(color, stop));
				stop += step;
				brush.GradientStops.Add(new GradientStop(color, stop));
			}

			return brush;
		}

		/// <summary>
		/// Conversion is one-way; returning null means nothing is written back to the sources.
		/// </summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
}
