/*
 * Checks the odometer converters, which store kilometres and show miles, and the duration
 * converter, which shows hours and minutes; every case uses the invariant culture.
 */
using System;
using System.Globalization;
using MelreNex.Core.US;
using MelreNex.Core.US.ViewModels.Converters;
using Xunit;

namespace MelreNex.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void OdometersAreKeptInKilometresAndShownInMiles()
        {
            var converter = new OdometerConverter();

            // 160.9344 km divided by 1.609344 km per mile gives exactly 100 mi.
            Assert.Equal("100", converter.Convert(160.9344, typeof(string), null, CultureInfo.InvariantCulture));
            // A zero reading is shown as an empty text, not "0".
            Assert.Equal(string.Empty, converter.Convert(0.0, typeof(string), null, CultureInfo.InvariantCulture));
            Assert.Equal(160.9344, (double)converter.ConvertBack("100", typeof(double), null, CultureInfo.InvariantCulture), 6);
            // 100 km is 62.137 mi, shown with one decimal, with the converter parameter appended
            // as the unit.
            Assert.Equal("62.1 mi", new OdometerViewConverter().Convert(100.0, typeof(string), " mi", CultureInfo.InvariantCulture));
        }

        [Fact]
        public void ACounterShowsItsTimeLeftInHoursAndMinutes()
        {
            var counter = new LogbookCounter { TimeRemaining = TimeSpan.FromHours(26.5) };

            // 26.5 h is 26 h 30 min; hours are not wrapped at 24.
            Assert.Equal("26:30", new MainDurationConverter().Convert(counter, typeof(string), null, CultureInfo.InvariantCulture));
        }
    }
}
