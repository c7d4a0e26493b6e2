using System;
using Belvovan.UK.BrightPay.OSX.Support;
using Belvovan.UK.BrightPay.OSX.Support.Transformers;
using Xunit;

namespace Belvovan.UK.BrightPay.OSX.Support.Tests
{
    public class DisplayNameTests
    {
        [Fact]
        public void EmployeeNameIsBuiltFromTheStyleWithTitleAndSuffixes()
        {
            var values = new[] { "Ann", "Marie", "Lee", "Ms", "12", "AB123456C" };

            Assert.Equal("Ms Lee, Ann M (12) (AB123456C)", EmployeeToStringTransformer.TransformValues(values, 9, true, true, true));
            // Identifier styles are never decorated, and fall back to the name when the identifier is empty.
            Assert.Equal("12", EmployeeToStringTransformer.TransformValues(values, 100, true, true, true));
            Assert.Equal("Ann Lee", EmployeeToStringTransformer.TransformValues(new[] { "Ann", "", "Lee", "", "", "" }, 200, false, false, false));
            Assert.Throws<Exception>(() => EmployeeToStringTransformer.TransformValues(new[] { "Ann" }, 1, false, false, false));
        }

        [Fact]
        public void SubcontractorSuffixIsSkippedWhenItIsTheMainText()
        {
            var values = new[] { "Acme", "1234567890", "", "W7" };

            Assert.Equal("1234567890 (W7)", SubcontractorToStringTransformer.TransformValues(values, 2, true, true, true));
            Assert.Equal("Acme (1234567890) (W7)", SubcontractorToStringTransformer.TransformValues(values, 1, true, true, true));
        }
    }
}
