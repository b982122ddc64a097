/*
 * Static helpers shared by the Android views: dp-to-pixel math, device width, vibration, rendering
 * a view into a PNG stream, reading and writing files in the app's personal folder, and checks on
 * location, odometer, email and licence text. The checks report through return values or out and
 * ref parameters, and most of their messages come from string resources. The odometer checks
 * resolve services from the MvvmCross container (Mvx.Resolve), and the ref overload also reads
 * Main.Current, so both must be set up before those checks run. GetListItemViewInfo turns a
 * LogbookSegment into a LogbookListItemViewInfo, choosing texts, icon and row background by event
 * type.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Util;
using System.IO;
using Java.IO;
using MelreNex.US.Logbook;
using System.Collections.Generic;
using System.Text;
using MvvmCross.Platform;
using MelreNex.US.Vehicle;
using MelreNex.Core.US.Utils.Interfaces;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using System.Text.RegularExpressions;
using MelreNex.Core.US.Utils;

namespace MelreNex.Android.US.Controls
{
	public class ViewHelper
	{
		/// <summary>
		/// Prefix that FormatNotesForDisplay puts before every note.
		/// </summary>
		public const string BULLET_CHAR = "•";

		public static float GetDIPValue(Context activity, float pixelValue)
		{
			// Multiplies the value by the display density, which turns a dp amount into pixels: 20
			// at density 2.0 gives 40.
			return ((float)activity.Resources.DisplayMetrics.Density) * pixelValue;
		}

		public static int GetDeviceWidth(Context context)
		{
			DisplayMetrics metricsB = new DisplayMetrics();
			((Activity)(context))?.WindowManager?.DefaultDisplay?.GetMetrics(metricsB);
			return metricsB.WidthPixels;
		}

		public static void VibrateDevice(Context context, long duration)
		{
			Vibrator vibrator = (Vibrator)context.GetSystemService(Context.VibratorService);
			// On a device with no vibrator the call does nothing.
			if (vibrator.HasVibrator)
				vibrator.Vibrate(duration);
		}

		public static Bitmap GetBitmapFromView(int width, int height, View view)
		{
			// The view draws in its own coordinates, so anything outside width by height is
			// clipped; ARGB_4444 stores 16 bits per pixel.
			Bitmap b = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb4444);
			Canvas c = new Canvas(b);
			view.Draw (c);
			return b;
		}

		public static MemoryStream GetStreamFromBitmap(Bitmap bitmap)
		{
			try
			{
				MemoryStream ms = new MemoryStream();
				// PNG is lossless, so the quality argument of 100 has no effect.
				bitmap.Compress(Bitmap.CompressFormat.Png, 100, ms);
				ms.Flush();
				// The read-only copy starts at position 0, so the caller can read it without
				// rewinding.
				MemoryStream memStreamCopy = new MemoryStream(ms.ToArray(), false);
				ms.Close();
				return memStreamCopy;
			}
			catch (Exception) { }
			// Any exception during compression or copying yields null.
			return null;
		}

		/// <summary>
		/// Fails on null or empty text. When country is "US", the text must split into at least
		/// three comma-separated parts: "Austin, Travis, TX" passes, "Austin, TX" (two parts)
		/// fails. Any other country accepts any non-empty text. A non-empty text also needs a
		/// non-null country, because Equals is called on it.
		/// </summary>
		public static ValidationResult ValidateLocationText(string locationText, bool isManual, string country)
		{
			var result = new ValidationResult()
			{
				Success = true
			};

			if (string.IsNullOrEmpty(locationText))
			{
				result.Success = false;
				result.Message = "A Location needs to be provided";
				return result;
            }
			else
			{ 
				if (country.Equals("US"))
                { 
					var components = locationText.Split(',');
					if (components.Length < 3)
					{
						result.Success = false;
						result.Message = "Location format required: City, Town, State";
						return result;				 
					}
				}
			}

			return result;
		}

		public static string GetPopupTitleBasedOnEvent(LogbookEventType eventType)
		{
			var title = "";
			// Only these three ended events get a title; every other event type returns an empty
			// string.
			switch (eventType)
			{
				case LogbookEventType.DrivingEnded:
					title = "Start Driving";
					break;		
				case LogbookEventType.OffEnded:
                case LogbookEventType.OnEnded:
					title = "Start On";
					break;
			}
			return title;
		}

		/// <summary>
		/// Runs its checks in a fixed order and stops at the first that fires. proceed is only ever
		/// set to false, so when every check passes the caller's own value is left unchanged. Each
		/// warning except the zero-distance one sets distanceConfirmed to true. Calling again with
		/// that flag skips every check after the empty test and accepts the reading, which is how
		/// the user confirms a warned value.
		/// </summary>
		public static void ValidateOdometerValue(Context context, double lastOdoReading, string odoText, ref bool proceed, ref bool distanceConfirmed, ref string message, bool isNonDepotVehicle = false, bool isToDrive = false, bool isNewVehicle = false)
		{
			var commonFunctions = Mvx.Resolve<ICommonFunctions>();
			var vehicleManager = Mvx.Resolve<IVehicleManager>();
			message = string.Empty;

			//make sure odometer input is not empty
			if (string.IsNullOrEmpty(odoText) || odoText == "0")
			{
				message = context.GetString(Resource.String.ToDrive_NoDistanceWarningMessage);
				proceed = false;
				return;
			}

			//Validations below are only made if the distance is not confirmed
			if (distanceConfirmed)
				return;

			//Convert the odometer change to kilometers
			var distance = LocalisedDistance.ConvertToKmFromUserInput(Convert.ToDouble(odoText));
            
			// make sure odometer input is not zero
			if (distance == 0)
			{
				message = context.GetString(Resource.String.ToDrive_NoDistanceWarningMessage);
				proceed = false;
				// Unlike the later warnings, this leaves distanceConfirmed false, so a zero value
				// is rejected again on the next call.
				distanceConfirmed = false;
				return;
			}

			//odometer is not realistic
			if (distance > ValidationUtil.MaxOdometerKm)
			{
				message = context.GetString(Resource.String.ToDrive_DistanceLimitationMessage);
				proceed = false;
				distanceConfirmed = true;
			}
			else if (!isNewVehicle && distance < lastOdoReading)
			{
				/* If the new odometer reading is less than the old one */
				var formatted = string.Format("{0} {1}", commonFunctions.FormatOdometer(LocalisedDistance.ConvertKmForDisplayToUserLocale(lastOdoReading, 2)), "mi");
				message = string.Format(context.GetString(Resource.String.ToDrive_MeterReadingDecrement), formatted);
				proceed = false;
				distanceConfirmed = true;
            }
			else if (isNonDepotVehicle && distance == lastOdoReading)
            {
				proceed = false;
				message = "Please check Distance Reading is accurate.";
				distanceConfirmed = true;
			}
			else if ((distance - vehicleManager.CurrentVehicle.LastOdoReading) > Main.Current.DistanceCheckThreshold)
			{
				message = string.Format(context.GetString(Resource.String.ToDrive_DistanceReadingWarning), Main.Current.DistanceCheckThreshold);
				proceed = false;
				//Set distance confirmed to true so user will only get one message regarding this
				distanceConfirmed = true;
			}

		}
		/// <summary>
		/// Short form with no history: rejects only empty or zero input and values above the
		/// odometer maximum. It returns true when no error message was set.
		/// </summary>
		public static bool ValidateOdometerValue(Context context, string odoText, out string error)
		{
			error = null;

			//make sure odometer input is not empty
			if (string.IsNullOrEmpty(odoText) || odoText == "0")
			{
				error = context.GetString(Resource.String.ToDrive_NoDistanceWarningMessage);
			}
			else
			{
				//Convert the odometer change to kilometers
				var distance = LocalisedDistance.ConvertToKmFromUserInput(Convert.ToDouble(odoText));

				// make sure odometer input is not zero
				if (distance == 0)
				{
					error = context.GetString(Resource.String.ToDrive_NoDistanceWarningMessage);
				}
				//odometer is not realistic
				else if (distance > ValidationUtil.MaxOdometerKm)
				{
					error = context.GetString(Resource.String.ToDrive_DistanceLimitationMessage);
				}
			}

			return string.IsNullOrEmpty(error);
		}

		public static bool ValidateEmail(string email)
		{
			string pattern = @"^([0-9a-zA-Z]([-\.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$";
			Match match = Regex.Match(email, pattern);
			if (match.Success)
				return true;
			else
				return false;
		}

        public static bool ValidateNZDriverLicenceNo(string licenseNo)
        {
            string pattern = @"^([A-Z]{2}\d{6})$";
            // Input is upper-cased first, so "ab123456" matches; the text must be exactly two
            // letters followed by six digits.
            Match match = Regex.Match(licenseNo.ToUpper(), pattern);
            if (match.Success)
                return true;
            else
                return false;
        }

		public static Java.IO.File CreateFileFromBytes(byte[] bytes, string filename)
		{
			// Same path scheme as GetFileFromStorage, so a file written here can later be found by
			// name alone.
			var fieldFolderPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), filename);
			try
			{
				// delete this if it exists per environment
				if (System.IO.File.Exists(fieldFolderPath))
				{
					System.IO.File.Delete(fieldFolderPath);
				}
			}
			catch 
			{
				
			}

			FileStream stream = null;

			try 
			{
				// Write errors reach the caller after the finally block has closed the stream.
				stream = new FileStream(fieldFolderPath, System.IO.FileMode.Create, FileAccess.Write);
				stream.Write(bytes, 0, bytes.Length);
				stream.Flush();
			} 
			finally 
			{
				try 
				{
					stream.Close();
				}
				catch {}
			}
				
			// Create file and return
			var fi = new Java.IO.File(fieldFolderPath);
			// ownerOnly is false, so the file becomes readable by everyone, not only by this app.
			fi.SetReadable(true, false);
			return fi;
		}

		public static Java.IO.File GetFileFromStorage(string filename)
		{
			//Check if local file already exists
			var path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), filename);
			// Returns null when no file of that name exists.
			if (System.IO.File.Exists(path))
			{
				// Create file and return
				var fi = new Java.IO.File(path);
				fi.SetReadable(true, false);
				return fi;
			}
			return null;
		}
		public static string FormatNotesForDisplay(List<LogbookNote> notes)
		{
			var sb = new StringBuilder();
			if (notes != null)
			{
				foreach (var n in notes)
				{
					// The builder is empty only before the first note. Each entry starts with the
					// non-blank bullet, so every later note gets a leading newline: notes "A" and
					// "B" give "• A\n• B". A null list gives an empty string.
					if (string.IsNullOrWhiteSpace(sb.ToString()))
					{
						sb.Append(BULLET_CHAR + " " + n.Note);
					}
					else
					{
						sb.Append("\n" + BULLET_CHAR + " " + n.Note);
					}

				}
			}
			return sb.ToString();
		}
		/// <summary>
		/// Setting a background replaces the view's padding with the drawable's padding, so the old
		/// padding is saved first and reapplied with the drawable's padding added: a view padding
		/// of 10 plus a drawable padding of 4 gives 14 on that side.
		/// </summary>
		public static void SetBackgroundAndKeepPadding(View view, Drawable backgroundDrawable)
		{
			var outRect = new Rect();
			backgroundDrawable.GetPadding(outRect);
			var top = view.PaddingTop + outRect.Top;
			var left = view.PaddingLeft + outRect.Left;
			var right = view.PaddingRight + outRect.Right;
			var bottom = view.PaddingBottom + outRect.Bottom;

			// The Background setter maps to setBackground, which exists only from API 16; older
			// devices use setBackgroundDrawable.
			if ((int)Build.VERSION.SdkInt >= 16) view.Background = backgroundDrawable;
			else view.SetBackgroundDrawable(backgroundDrawable);

			view.SetPadding(left, top, right, bottom);

		}

		public static bool IsIntentResolvable(Context ctx, Intent intent)
		{
			var packageManager = ctx.PackageManager;

			// MatchDefaultOnly counts only activities that accept the default category, which is
			// what starting an implicit intent needs.
			IList<ResolveInfo> list = packageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);

			return list.Count > 0;
		}

		/// <summary>
		/// Both time-range texts read item.EndTime.Value before the switch, so EndTime must have a
		/// value even for point events that later show only the start time. Event types not listed
		/// in the switch keep a null EventTypeWithDurationText and resource ids of 0, and Tag is
		/// never set here.
		/// </summary>
		public static LogbookListItemViewInfo GetListItemViewInfo(LogbookSegment item)
		{
			var commonFunctions = Mvx.Resolve<ICommonFunctions>();
			var durationText = commonFunctions.FormatDurationToHoursMinutes(item.Duration, "{0}h:{1}m");
			var eventTypeText = MelreNex.Core.US.Utils.LabelUtil.GetEventTypeLabel(item.EventType);
			var manual = item.EntryType == LogbookEntryType.Manual ? "Manual / " : "";
			var startTimeText = item.StartTime.ToString(Main.TimeFormat);

			LogbookListItemViewInfo info = new LogbookListItemViewInfo();

			// Compares only the day of the month. When the days match, only times are shown;
			// otherwise both ends get a date, e.g. "03/14 9:05 PM - 03/15 1:10 AM".
			if (item.StartTime.Day == item.EndTime.Value.Day)
			{
				info.FromToDurationTextWithDate = startTimeText + " - " + item.EndTime.Value.ToString(Main.TimeFormat);
            }
			else
			{
				var format = "MM/dd h:mm tt";
                info.FromToDurationTextWithDate = item.StartTime.ToString(format) + " - " + item.EndTime.Value.ToString(format);
            }

			// Two-line form for narrow layouts, e.g. "9:05PM\n- 1:10AM".
			info.FromToDurationTextNoDate = item.StartTime.ToString("h:mmtt") + "\n- " + item.EndTime.Value.ToString("h:mmtt");


			info.EventTypeText = eventTypeText;
			info.DurationText = durationText;

			switch (item.EventType)
			{
				case LogbookEventType.FormalOffDutyNew:
					// Duration rows read as an optional "Manual / " prefix, then the label, then
					// the duration in brackets, such as "Manual / <label> (2h:15m)".
					info.EventTypeWithDurationText = manual + eventTypeText + " (" + durationText + ")";
					info.ImageResourceId = Resource.Drawable.List_Icon_OffNew;
					info.BackgroundResourceId = item.EntryType == LogbookEntryType.Manual ? Resource.Drawable.row_cell_manual_background : Resource.Drawable.row_cell_automatic_background;
					break;
				case LogbookEventType.OffDutyNew:
					info.EventTypeWithDurationText = manual + eventTypeText + " (" + durationText + ")";
					info.ImageResourceId = Resource.Drawable.List_Icon_Off;
					info.BackgroundResourceId = item.EntryType == LogbookEntryType.Manual ? Resource.Drawable.row_cell_manual_background : Resource.Drawable.row_cell_automatic_background;
					break;
				case LogbookEventType.ViolationNew:
					// Both label texts are replaced by the violation text for the current rule.
					// The row always uses the system background, whatever the entry type.
					var violationTypeText = Mvx.Resolve<ILogbookViolationManager>().GetViolationTypeText(Mvx.Resolve<ILogbookRuleManager>().CurrentRule, item.LogbookViolationType);
					info.EventTypeWithDurationText = violationTypeText;
					info.EventTypeText = violationTypeText;
					info.ImageResourceId = Resource.Drawable.List_Icon_Violation;
					info.BackgroundResourceId = Resource.Drawable.row_cell_system_background;
					info.EventTypeText = violationTypeText;
					info.EventTypeWithDurationText = info.EventTypeText;
					// Hides the duration only when the formatted value is exactly "0m".
					if ("0m".Equals(info.DurationText))
					{
						info.DurationText = string.Empty;
					}
					break;
				case LogbookEventType.OnEnded:
					info.EventTypeWithDurationText = manual + eventTypeText + " (" + durationText + ")";
					info.ImageResourceId = Resource.Drawable.List_Icon_On;
					info.BackgroundResourceId = item.EntryType == LogbookEntryType.Manual ? Resource.Drawable.row_cell_on_manual_background : Resource.Drawable.row_cell_on_automatic_background;
					break;
				case LogbookEventType.DrivingEnded:
					info.EventTypeWithDurationText = manual + eventTypeText + " (" + durationText + ")";
					info.ImageResourceId = Resource.Drawable.List_Icon_Driving;
					info.BackgroundResourceId = item.EntryType == LogbookEntryType.Manual ? Resource.Drawable.row_cell_driving_manual_background : Resource.Drawable.row_cell_driving_automatic_background;
					break;
				// Power, ignition, previous-logout and selection rows are point events: the
				// duration is cleared and only the start time is shown. Of these, only this case
				// keeps the "Manual / " prefix.
				case LogbookEventType.ConnectedPowerNew:
					info.EventTypeWithDurationText = manual + eventTypeText;
					info.DurationText = string.Empty;
					info.FromToDurationTextWithDate = startTimeText;
					info.FromToDurationTextNoDate = item.StartTime.ToString("h:mmtt");
					info.ImageResourceId = Resource.Drawable.List_ConnectedPower;
					info.BackgroundResourceId = Resource.Drawable.row_cell_power_background;
					break;
				case LogbookEventType.OffEnded:
					info.EventTypeWithDurationText = manual + eventTypeText + " (" + durationText + ")";
					// OffEnded uses the same icon and backgrounds as OnEnded.
					info.ImageResourceId = Resource.Drawable.List_Icon_On;
					info.BackgroundResourceId = item.EntryType == LogbookEntryType.Manual ? Resource.Drawable.row_cell_on_manual_background : Resource.Drawable.row_cell_on_automatic_background;
					break;
				case LogbookEventType.SleeperBerthNew:
					info.EventTypeWithDurationText = manual + eventTypeText + " (" + durationText + ")";
					info.ImageResourceId = Resource.Drawable.List_Icon_Sleeper;
					info.BackgroundResourceId = item.EntryType == LogbookEntryType.Manual ? Resource.Drawable.row_cell_manual_background : Resource.Drawable.row_cell_automatic_background;
					break;
				case LogbookEventType.DisconnectedPowerNew:
					info.EventTypeWithDurationText = eventTypeText;
					info.DurationText = string.Empty;
					info.FromToDurationTextWithDate = startTimeText;
					info.FromToDurationTextNoDate = item.StartTime.ToString("h:mmtt");
					info.ImageResourceId = Resource.Drawable.List_DisconnectedPower;
					info.BackgroundResourceId = Resource.Drawable.row_cell_disconnected_background;
					break;
				case LogbookEventType.IginitionOn:
					info.EventTypeWithDurationText = eventTypeText;
					info.DurationText = string.Empty;
					info.FromToDurationTextWithDate = startTimeText;
					info.FromToDurationTextNoDate = item.StartTime.ToString("h:mmtt");
					info.ImageResourceId = Resource.Drawable.List_IgnitionOn;
					info.BackgroundResourceId = Resource.Drawable.row_cell_loginout_background;
					break;
				case LogbookEventType.IginitionOff:
					info.EventTypeWithDurationText = eventTypeText;
					info.DurationText = string.Empty;
					info.FromToDurationTextWithDate = startTimeText;
					info.FromToDurationTextNoDate = item.StartTime.ToString("h:mmtt");
					info.ImageResourceId = Resource.Drawable.List_IgnitionOff;
					info.BackgroundResourceId = Resource.Drawable.row_cell_driving_automatic_background;
					break;
				case LogbookEventType.OnDutyPreviousLogout:
				case LogbookEventType.DrivingPreviousLogout:
					info.EventTypeText = info.EventTypeText;
					info.EventTypeWithDurationText = eventTypeText;
					// For driving, the SNAPSHOT_ID attribute value is appended to both labels
					// after " - ".
					if (item.EventType == LogbookEventType.DrivingPreviousLogout)
					{
						var snapshotId = commonFunctions.GetAttributeValue(item.Attributes, "SNAPSHOT_ID");
						info.EventTypeText = info.EventTypeText + " - " + snapshotId;
						info.EventTypeWithDurationText = info.EventTypeWithDurationText + " - " + snapshotId;
					}
					info.DurationText = string.Empty;
					info.FromToDurationTextWithDate = startTimeText;
					info.FromToDurationTextNoDate = item.StartTime.ToString("h:mmtt");
					info.ImageResourceId = item.EventType == LogbookEventType.OnDutyPreviousLogout
						? Resource.Drawable.List_OnDutyPreviousLogout
						: Resource.Drawable.List_DrivingPreviousLogout;
					info.BackgroundResourceId = Resource.Drawable.row_cell_previouslogout_background;
					break;
				case LogbookEventType.SelectYardMove:
					info.DurationText = string.Empty;
					info.EventTypeWithDurationText = eventTypeText;
					info.FromToDurationTextWithDate = startTimeText;
					info.FromToDurationTextNoDate = item.StartTime.ToString("h:mmtt");
					info.ImageResourceId = Resource.Drawable.List_YardMove;
					info.BackgroundResourceId = Resource.Drawable.row_cell_orange_background;
					break;
				case LogbookEventType.SelectPersonalConveyance:
					info.DurationText = string.Empty;
					info.EventTypeWithDurationText = eventTypeText;
					info.FromToDurationTextWithDate = startTimeText;
					info.FromToDurationTextNoDate = item.StartTime.ToString("h:mmtt");
					info.ImageResourceId = Resource.Drawable.List_PersonalConveyance;
					info.BackgroundResourceId = Resource.Drawable.row_cell_orange_background;
					break;
			}

			return info;
		}
		}
}
