using System.ComponentModel.DataAnnotations;
using System.Linq;
using Belvovan.ROS.Model;
using Xunit;

namespace Belvovan.BrightPay.Cloud.Client.Tests
{
    public class RosModelTests
    {
        [Fact]
        public void RequestIdOutsideTheAllowedCharactersIsReported()
        {
            IValidatableObject valid = new NewRPN("R_1-2"), invalid = new NewRPN("R 1/2");

            Assert.Empty(valid.Validate(new ValidationContext(valid)));
            Assert.Equal("RequestId", invalid.Validate(new ValidationContext(invalid)).Single().MemberNames.Single());
        }
    }
}
