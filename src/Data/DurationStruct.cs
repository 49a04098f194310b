/*
 * Represents a signed duration as whole days, hours, minutes and seconds plus a separate negative
 * flag, and converts it between three text forms: a space-separated internal string such as "-1 2
 * 3 4", an XPath literal such as duration('-P0Y0M1DT2H3M4S'), and a display string built from a
 * resource format. Static helpers build these strings from decimals, integers or text, turn an
 * XPath literal back into the internal form, and check that a duration fits its ranges. Only the
 * overloads taking the parts as strings write a zero duration with a minus sign.
 */
using System;
using com.ibm.wbimonitor.addin.excel;
using com.ibm.wbimonitor.addin.excel.Data;

namespace com.ibm.wbimonitor.addin.excel.Data
{
    public class DurationStruct
    {
        /// <summary>
        /// Takes sign, days, hours, minutes and seconds; years and months are always written as
        /// zero, so 1 day 2 hours 3 minutes 4 seconds becomes duration('P0Y0M1DT2H3M4S').
        /// </summary>
        private const string xpathDurationString = "duration('{0}P0Y0M{1}DT{2}H{3}M{4}S')";

        // do not include the "-" in the internal duration string.  The "-" will be added by getDuration method
        private const string internalDurationString = "{0}{1} {2} {3} {4}";

        // values for maximum duration
        private const int MAX_DAYS = 999;
        private const int MAX_HOURS = 23;
        private const int MAX_MINUTES = 59;
        private const int MAX_SECONDS = 59;

        // instance variables
        public int days;
        public int hours;
        public int minutes;
        public int seconds;
        /// <summary>
        /// The sign of the whole duration; the show and XPath methods write the parts as absolute
        /// values and take the sign only from this flag.
        /// </summary>
        public bool negative;

        /// <summary>
        /// Resource format filled with the same five arguments as the internal format: sign, days,
        /// hours, minutes, seconds.
        /// </summary>
        private readonly string showDurationString = Properties.Resources.Mapping_DurationString;

        public DurationStruct()
        {

        }

        /// <summary>
        /// Convert.ToInt32 rounds each part to the nearest integer, ties to even, so 2.5 hours
        /// becomes 2 and 3.5 becomes 4; values outside the int range throw.
        /// </summary>
        public DurationStruct(bool negative, decimal days, decimal hours, decimal minutes, decimal seconds)
        {
            this.negative = negative;
            this.days = Convert.ToInt32(days);
            this.hours = Convert.ToInt32(hours);
            this.minutes = Convert.ToInt32(minutes);
            this.seconds = Convert.ToInt32(seconds);
        }


        /// <summary>
        /// Parses the internal form: "-1 2 3 4" gives negative true, days 1, hours 2, minutes 3,
        /// seconds 4. Anything other than exactly four integers separated by single spaces is
        /// logged and leaves the parts at zero, except that parts parsed before a failing one keep
        /// their values and a leading minus still sets negative.
        /// </summary>
        public DurationStruct(string data) 
        {
            days = 0;
            hours = 0;
            minutes = 0;
            seconds = 0;
            negative = false;

            if (data != null && !data.Trim().Equals(""))
            {
                data = data.Trim();
                if (data.IndexOf('-') == 0)
                {
                    negative = true;
                    data = data.Substring(1, data.Length-1);
                }
                
                string[] parts = data.Split(' ');
                if (parts != null && parts.Length == 4)
                {
                    try
                    {
                        days = int.Parse(parts[0]);
                        hours = int.Parse(parts[1]);
                        minutes = int.Parse(parts[2]);
                        seconds = int.Parse(parts[3]);
                        // An all-zero value such as "-0 0 0 0" is stored as positive, so zero
                        // stays unsigned.
                        if (days + hours + minutes + seconds == 0)
                        {
                            negative = false;
                        }
                    }
                    catch
                    {
                        Logger.Error("Invalid string to construct a DurationStruct: " + data);
                    }
                }
                else
                {
                    Logger.Error("Invalid string to construct a DurationStruct: " + data);
                }
            }
            else
            {
                Logger.Error("Invalid string to construct a DurationStruct: " + data);
            }
        }

        public override string ToString()
        {
            return getDurationShowString();
        }

        /// <summary>
        /// Rounds the decimals as the constructor does, then formats through the integer overload;
        /// a value too large for int is logged and yields an empty string.
        /// </summary>
        internal static string getDurationInternalString(bool negative, decimal days, decimal hours, decimal minutes, decimal seconds)
        {
            string durationString = "";
            try
            {
                int iDays = Convert.ToInt32(days);
                int iHours = Convert.ToInt32(hours);
                int iMinutes = Convert.ToInt32(minutes);
                int iSeconds = Convert.ToInt32(seconds);
                durationString = getDurationInternalString(negative, iDays, iHours, iMinutes, iSeconds);
            }
            catch
            {
                Logger.Error("Invalid values for converting to a duration internal string");
            }
            return durationString;
        }

        /// <summary>
        /// The sign comes from the flag only, since every part is made absolute: (false, -1, 2, 3,
        /// 4) gives "1 2 3 4" and (true, 0, 0, 0, 0) gives "0 0 0 0".
        /// </summary>
        private static string getDurationInternalString(bool negative, int days, int hours, int minutes, int seconds)
        {
            string negativeString = string.Empty;

            days = Math.Abs(days);
            hours = Math.Abs(hours);
            minutes = Math.Abs(minutes);
            seconds = Math.Abs(seconds);

            if (negative && (days + hours + minutes + seconds) > 0)
                negativeString = "-";

            return string.Format(internalDurationString, negativeString, days, hours, minutes, seconds);
        }

        /// <summary>
        /// Formats the parts as stored, without making them absolute, so a negative part keeps its
        /// own minus sign in the output.
        /// </summary>
        public static string getDurationInternalString(DurationStruct duration)
        {
            string negativeString = string.Empty;

            if (duration.negative && (duration.days + duration.hours + duration.minutes +duration.seconds) > 0)
                negativeString = "-";

            return string.Format(internalDurationString, negativeString, duration.days, duration.hours, duration.minutes, duration.seconds);
        }
        /// <summary>
        /// Inserts the strings unchecked and adds the minus whenever negative is set, even when
        /// every part is zero.
        /// </summary>
        internal static string getDurationInternalString(bool negative, string days, string hours, string minutes, string seconds)
        {
            string negativeString = string.Empty;

            if (negative)
                negativeString = "-";

            return string.Format(internalDurationString, negativeString, days, hours, minutes, seconds);
        }

        /// <summary>
        /// Makes the parts absolute on the instance itself before formatting, so calling it changes
        /// what later reads of days, hours, minutes and seconds return.
        /// </summary>
        public string getDurationXPathString()
        {
            string negativeString = string.Empty;

            days = Math.Abs(days);
            hours = Math.Abs(hours);
            minutes = Math.Abs(minutes);
            seconds = Math.Abs(seconds);

            if (negative && (days + hours + minutes + seconds) > 0)
                negativeString = "-";

            return string.Format(xpathDurationString, negativeString, days, hours, minutes, seconds);
        }

        internal static string getDurationXPathString(bool negative, string days, string hours, string minutes, string seconds)
        {
            string negativeString = string.Empty;

            if (negative)
                negativeString = "-";

            return string.Format(xpathDurationString, negativeString, days, hours, minutes, seconds);
        }

        /// <summary>
        /// ToString calls this too, so displaying a duration also makes its parts absolute.
        /// </summary>
        public string getDurationShowString()
        {
            string negativeString = string.Empty;

            days = Math.Abs(days);
            hours = Math.Abs(hours);
            minutes = Math.Abs(minutes);
            seconds = Math.Abs(seconds);

            if (negative && (days + hours + minutes + seconds) > 0)
                negativeString = "-";

            return string.Format(showDurationString, negativeString, days, hours, minutes, seconds);
        }

        /// <summary>
        /// Only checks that both markers occur somewhere; their order and the text between them are
        /// not examined.
        /// </summary>
        internal static bool matchesDurationXPathString(string durationString)
        {
            bool matched = false;

            if (durationString != null)
            {
                if (durationString.IndexOf("duration('") >= 0 && durationString.IndexOf("')") >= 0)
                {
                    matched = true;
                }
            }

            return matched;
        }

        /// <summary>
        /// Example: duration('-P0Y0M1DT2H3M4S') loses its wrapper and minus, setting negative;
        /// removing P0Y0M leaves 1DT2H3M4S; DT, H and M become spaces and S is dropped, giving "1 2
        /// 3 4" and finally "-1 2 3 4". P0Y0M must go before M is replaced, or its letters would
        /// add parts. Input that does not split into four parts yields zeros, and a null argument
        /// throws.
        /// </summary>
        internal static string getInternalStringFromXPath(string durationString)
        {
            string duration = "";
            bool negative = false;

            string day = "0";
            string hour = "0";
            string minute = "0";
            string second = "0";

            duration = durationString.Replace("duration('", string.Empty);
            duration = duration.Replace("')", string.Empty);

            if (duration.IndexOf('-') == 0)
            {
                negative = true;
                duration = duration.Replace("-", string.Empty);
            }

            duration = duration.Replace("P0Y0M", string.Empty);
            duration = duration.Replace("DT", " ");
            duration = duration.Replace("H", " ");
            duration = duration.Replace("M", " ");
            duration = duration.Replace("S", string.Empty);

            string[] parts = duration.Split(' ');
            if (parts != null && parts.Length == 4)
            {
                day = parts[0];
                hour = parts[1];
                minute = parts[2];
                second = parts[3];
            }
            return DurationStruct.getDurationInternalString(negative, day, hour, minute, second);
        }

        internal static bool isDurationValid(DurationStruct value)
        {
            bool valid = false;
            if (value != null)
            {
                valid = DurationStruct.isDurationValid(value.negative, value.days, value.hours, value.minutes, value.seconds);
            }
            return valid;
        }

        /// <summary>
        /// Checks shape only, not ranges: an optional leading minus, then exactly four integers
        /// separated by single spaces, so "-0 0 0 0" and "1 99 0 0" both pass.
        /// </summary>
        internal static bool isDurationValid(string value)
        {
            bool valid = false;
            if (value != null && value.Trim().Length > 0)
            {
                // check for negative character
                if (value.IndexOf('-') == 0)
                {
                    value = value.Substring(1, value.Length - 1);
                }
                string[] parts = value.Split(' ');
                if (parts != null && parts.Length == 4)
                {
                    try
                    {
                        int.Parse(parts[0]);
                        int.Parse(parts[1]);
                        int.Parse(parts[2]);
                        int.Parse(parts[3]);
                        valid = true;
                    }
                    catch
                    {
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// The explicit casts truncate toward zero, unlike Convert.ToInt32 in the constructor, so
        /// 2.9 hours is checked as 2; a decimal outside the int range throws OverflowException,
        /// which is caught and reported as invalid.
        /// </summary>
        internal static bool isDurationValid(bool negative, decimal days, decimal hours, decimal minutes, decimal seconds)
        {
            bool valid = false;
            try
            {
                int iDays = (Int32)days;
                int iHours = (Int32)hours;
                int iMinutes = (Int32)minutes;
                int iSeconds = (Int32)seconds;
                valid = isDurationValid(negative, iDays, iHours, iMinutes, iSeconds);
            }
            catch
            {
            }
            return valid;
        }

        /// <summary>
        /// Accepts days 0 to 999, hours 0 to 23, minutes and seconds 0 to 59; (true, 0, 0, 0, 0) is
        /// rejected, while (false, 0, 0, 0, 0) and (true, 0, 0, 0, 1) are accepted.
        /// </summary>
        internal static bool isDurationValid(bool negative, int days, int hours, int minutes, int seconds)
        {
            bool valid = false;

            if (DurationStruct.isDaysValid(days) && 
                DurationStruct.isHoursValid(hours) && 
                DurationStruct.isMinutesValid(minutes) && 
                DurationStruct.isSecondsValid(seconds))
            {
                // if value is all zero then ignore the negative case
                if (days + hours + minutes + seconds > 0)
                {
                    valid = true;
                }
                else if (days + hours + minutes + seconds == 0)
                {
                    if (!negative)
                        valid = true;
                }
            } 
            return valid;
        }

        private static bool isDaysValid(int days)
        {
            bool valid = false;

            if (days >= 0 && days <= DurationStruct.MAX_DAYS)
            {
                valid = true;
            }
            return valid;
        }

        private static bool isHoursValid(int hours)
        {
            bool valid = false;

            if (hours >= 0 && hours <= DurationStruct.MAX_HOURS)
            {
                valid = true;
            }
            return valid;
        }

        private static bool isMinutesValid(int minutes)
        {
            bool valid = false;

            if (minutes >= 0 && minutes <= DurationStruct.MAX_MINUTES)
            {
                valid = true;
            }
            return valid;
        }

        private static bool isSecondsValid(int seconds)
        {
            bool valid = false;

            if (seconds >= 0 && seconds <= DurationStruct.MAX_SECONDS)
            {
                valid = true;
            }
            return valid;
        }
    }
}
