using System;


namespace MelreNex.Core.Rules.DomainObjects.Extensions
{
    public static class StringExtensions
    {
        public static TimeSpan AsCustomTimeSpan(this string s, TimeSpan defaultValue = default(TimeSpan))
        {
            if (!string.IsNullOrEmpty(s))
            {
                var isDay = true;
                int d = 0;
                int h;
                int m;
                int sec;

                //Take a number before the initial dot, unless there was no dot. In which case the day is 0, and it resolves to 0.11.12.
                var dhms = s.Split('.');
                if (dhms.Length > 1)
                {
                    isDay = int.TryParse(dhms[0], out d);
                    s = dhms[1];
                }

                if (isDay)
                {
                    dhms = s.Split(':');
                    // Anything other than three integer fields, such as "11:12", falls through to
                    // defaultValue with no error.
                    if (dhms.Length == 3 && int.TryParse(dhms[0], out h) && int.TryParse(dhms[1], out m) && int.TryParse(dhms[2], out sec))
                    {
                        return new TimeSpan(d, h, m, sec);
                    }
                }
            }

            return defaultValue;
        }
    }
}
