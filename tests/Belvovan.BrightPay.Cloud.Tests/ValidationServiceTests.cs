using Belvovan.BrightPay.Cloud.Common.Services;
using Xunit;

namespace Belvovan.BrightPay.Cloud.Tests
{
    public class ValidationServiceTests
    {
        [Theory]
        [InlineData("D02 X285", true)]
        [InlineData("D6WX285", true)]
        [InlineData("D02 X2851", false)]
        [InlineData("AD02 X285", false)]
        public void EircodeIsValidOnlyWhenTheWholeValueIsOne(string value, bool valid)
        {
            Assert.Equal(valid, ValidationService.IsValidEirCode(value));
        }

        [Theory]
        [InlineData("1234567T", true)]
        [InlineData("1234567TX", false)]
        [InlineData("X1234567T", false)]
        public void PpsNumberIsValidOnlyWhenTheWholeValueIsOne(string value, bool valid)
        {
            Assert.Equal(valid, ValidationService.IsValidIePpsNumber(value));
        }
    }
}
