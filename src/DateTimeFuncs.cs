/*
 * Date and time helpers: a SYSTEMTIME struct laid out for the Windows CE SetLocalTime call from
 * Coredll.dll, formatters that write fixed day-first patterns, and checks and converters for
 * compact DDMMYYYY and HHMM strings. SetLocalTimeFromStrings reads the separated forms that
 * DDMMYYYYToDateStr and HHMMToTimeStr produce, then sets the device clock.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;

public class DateTimeFuncs
{
	//The structure has 8 USHORTs and they MUST match all 8 USHORTS in the SystemTime structure.
	public struct SYSTEMTIME
	{
		public ushort wYear;
		public ushort wMonth;
		public ushort wDayOfWeek;
		public ushort wDay;
		public ushort wHour;
		public ushort wMinute;
		public ushort wSecond;
		public ushort wMilliseconds; 
   
		/// <summary>
		/// Each DateTime part is cast to ushort; wDayOfWeek gets the DayOfWeek value, with Sunday
		/// as 0.
		/// </summary>
		public void FromDateTime(DateTime time)
		{
			this.wYear = (ushort)time.Year;
			this.wMonth = (ushort)time.Month;
			this.wDayOfWeek = (ushort)time.DayOfWeek;
			this.wDay = (ushort)time.Day;
			this.wHour = (ushort)time.Hour;
			this.wMinute = (ushort)time.Minute;
			this.wSecond = (ushort)time.Second;
			this.wMilliseconds = (ushort)time.Millisecond;
		}

		public DateTime ToDateTime()
		{
			// wDayOfWeek is ignored here, and the DateTime constructor throws if any field is out
			// of range.
			return new DateTime( this.wYear, this.wMonth, this.wDay, this.wHour, this.wMinute, this.wSecond, this.wMilliseconds);
		}

		public static DateTime ToDateTime( SYSTEMTIME time )
		{
			return time.ToDateTime();
		}

	}
	
	// Platform invoke of SetLocalTime API (See Coredll.dll)
	[DllImport("Coredll.dll")]
	public static extern bool SetLocalTime( ref SYSTEMTIME Time );
	
	public static string GetDateTimeStr(DateTime ThisDateTime)
	{
		CultureInfo AusCulture = new CultureInfo("en-AU");
		// In the custom format string "/" and ":" are replaced by the culture's separators, so
		// setting them makes the output use those exact characters.
		AusCulture.DateTimeFormat.ShortDatePattern = "dd/MM/yy";
		AusCulture.DateTimeFormat.DateSeparator = "/";
		AusCulture.DateTimeFormat.ShortTimePattern = "HH:mm:ss";
		AusCulture.DateTimeFormat.TimeSeparator = ":";
		return ThisDateTime.ToString("dd/MM/yy HH:mm:ss",AusCulture);
	}

	public static string GetTimeStr(DateTime ThisDateTime)
	{
		CultureInfo AusCulture = new CultureInfo("en-AU");
		AusCulture.DateTimeFormat.ShortTimePattern = "HH:mm";
		AusCulture.DateTimeFormat.TimeSeparator = ":";
		return ThisDateTime.ToString("HH:mm",AusCulture);
	}

	
	public static string GetDateStr(DateTime ThisDateTime)
	{
		CultureInfo AusCulture = new CultureInfo("en-AU");
		AusCulture.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
		AusCulture.DateTimeFormat.DateSeparator = "/";
		return ThisDateTime.ToString("dd/MM/yyyy",AusCulture);
	}

	// Converts DDMMYYYY to String with separator
	public static string DDMMYYYYToDateStr(string DDMMYYYYDateString)
	{
		// Characters 0–1, 2–3 and 4–7 become DD/MM/YYYY; a string shorter than eight characters
		// makes Substring throw.
		return DDMMYYYYDateString.Substring(0,2)+"/"+DDMMYYYYDateString.Substring(2,2)+"/"+DDMMYYYYDateString.Substring(4,4);
	}
	
	//Validate a DDMMYYYY string
	public static bool ValidateDDMMYYYYDateString(string DDMMYYYYDateString)
	{
		// Non-numeric text or a string that is too short throws, and the catch turns that into
		// false. Characters after the eighth are ignored.
		try
		{
			ushort DayOfMonth = Convert.ToUInt16(DDMMYYYYDateString.Substring(0,2));
			ushort Month = Convert.ToUInt16(DDMMYYYYDateString.Substring(2,2));
			ushort year = Convert.ToUInt16(DDMMYYYYDateString.Substring(4,4));
			if (year < 2000 || year > 2100 )
				return false;
			if (Month < 1 || Month > 12)
				return false;
			// DaysInMonth takes leap years into account for the day limit.
			if (DayOfMonth < 1 || DayOfMonth > DateTime.DaysInMonth(year, Month))
				return false;
			return true;
		}
		catch
		{
			return false;
		}
	}

	// Converts HHMM to String with separator
	public static string HHMMToTimeStr(string HHMMTimeString)
	{
		// Characters 0–1 and 2–3 become HH:MM.
		return HHMMTimeString.Substring(0,2)+":"+HHMMTimeString.Substring(2,2);
	}

	//Validate a HHMM string
	public static bool ValidateHHMMTimeString(string HHMMTimeString)
	{
		try
		{
			ushort Hours = Convert.ToUInt16(HHMMTimeString.Substring(0,2));
			ushort Minutes = Convert.ToUInt16(HHMMTimeString.Substring(2,2));
			// For example, "2460" fails on the hours check before minutes are read.
			if (Hours < 0 || Hours > 23 )
				return false;
			if (Minutes < 0 || Minutes > 59)
				return false;
			return true;
		}
		catch
		{
			return false;
		}
	}


	/// <summary>
	/// DateStr is read as dd/MM/yyyy (day at 0, month at 3, year at 6) and TimeStr as HH:mm.
	/// Seconds and milliseconds are set to zero. A parse error, an invalid date or a false result
	/// from SetLocalTime all return false.
	/// </summary>
	public static bool SetLocalTimeFromStrings(string DateStr, string TimeStr)
	{
		try
		{
			// Local culture is US, so use DateTime inbuilt conversion functions. 
			// Can't use "string.ToDateTime(culture)" because of format of parameters.
			// Has to be done manually.
			SYSTEMTIME SystemTime;
			DateTime ThisDateTime = new DateTime(Convert.ToUInt16(DateStr.Substring(6,4)), 
				Convert.ToUInt16(DateStr.Substring(3,2)), Convert.ToUInt16(DateStr.Substring(0,2)), 
				Convert.ToUInt16(TimeStr.Substring(0,2)),Convert.ToUInt16(TimeStr.Substring(3,2)),0);
			SystemTime = new SYSTEMTIME();
			SystemTime.FromDateTime( ThisDateTime );
			return SetLocalTime( ref SystemTime );
		}
		catch
		{
			return false;
		}
	}
}
