using System;
using System.IO;
using System.Threading.Tasks;
using Belvovan.BrightPay.Cloud.Common.Services;
using Xunit;

namespace Belvovan.BrightPay.Cloud.Tests
{
    public class TextServiceTests
    {
        [Fact]
        public void ReadStringReturnsWhatArrivedWhenTheStreamEndsEarly()
        {
            // An answer cut off short of its Content-Length, as the cloud client reads it.
            var stream = new MemoryStream(TextService.GetBytes("<fault>"));

            Task<string> read = Task.Run(() => TextService.ReadString(stream, 20));

            Assert.True(read.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal("<fault>", read.Result);
        }
    }
}
