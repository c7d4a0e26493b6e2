using System;
using System.Collections.Generic;
using Belvovan.UK.BrightPay.OSX.Support;
using Xunit;

namespace Belvovan.UK.BrightPay.OSX.Support.Tests
{
    public class LicenceTests
    {
        private static readonly LicenceType Trial = new LicenceType("trial", "Trial", false, null, false, null, TimeSpan.FromDays(30).Ticks, true);
        private static readonly LicenceType Full = new LicenceType("full", "Full", true, @"^[A-Z]{4}-\d{4}$", true, @"^\d+$", null, false);
        private static readonly List<LicenceType> Types = new List<LicenceType> { Trial, Full };

        static LicenceTests()
        {
            Licence.UUID = "0F8E7D6C-5B4A-3928-1706-F5E4D3C2B1A0";
            Licence.ProductName = "BrightPay";
            Licence.ProductVersionMajor = "25";
        }

        [Fact]
        public void SavedLicenceReadsBackWithItsTypeKeyAndReference()
        {
            var saved = new Licence(Full, "ABCD-1234", "42").ToString();

            var read = Licence.Read(saved, Types);

            Assert.Same(Full, read.Type);
            Assert.Equal("ABCD-1234", read.Key);
            Assert.Equal("42", read.Reference);
            Assert.False(read.IsExpired);
            Assert.Equal(int.MaxValue, read.GetNumberOfDaysRemaining());
        }

        [Fact]
        public void KeyNotInTheTypesFormatFallsBackToTheDefaultType()
        {
            var saved = new Licence(Full, "not-a-key", "42").ToString();

            Assert.Same(Trial, Licence.Read(saved, Types).Type);
        }

        [Fact]
        public void TrialPastItsLengthIsExpiredAndStaysExpired()
        {
            var started = Licence.TicksNow() - TimeSpan.FromDays(31).Ticks;
            var licence = new Licence(started, Trial, "", "");

            Assert.Equal(0, licence.GetNumberOfDaysRemaining());
            Assert.True(licence.IsExpiredForFirstTime());
            Assert.True(licence.IsExpired);
            Assert.False(licence.IsExpiredForFirstTime());
            // The expiry is written into the saved licence, so reading it back keeps it expired.
            Assert.True(Licence.Read(licence.ToString(), Types).IsExpired);
        }
    }
}
