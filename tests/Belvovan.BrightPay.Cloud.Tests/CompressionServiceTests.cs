using System;
using System.IO;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Common.Services;
using Xunit;

namespace Belvovan.BrightPay.Cloud.Tests
{
    public class CompressionServiceTests
    {
        [Fact]
        public void PackedBodyUnpacksFromAWholeStreamBuffer()
        {
            var output = new ValidatePayrollConnectionOutput
            {
                Result = CloudResult.MaintenanceMode,
                Message = "Back soon",
                CloudPayrollID = "P-9",
                LastSyncTime = new DateTime(2026, 1, 2, 3, 4, 5)
            };

            byte[] body = CompressionService.PackObject(output);

            // The client reads the response with MemoryStream.GetBuffer, which hands over the
            // stream's spare capacity after the body as well.
            var stream = new MemoryStream();
            stream.Write(body, 0, body.Length);
            stream.WriteByte(0);
            byte[] buffer = stream.GetBuffer();
            Assert.True(buffer.Length > body.Length);

            var back = CompressionService.UnpackObject<ValidatePayrollConnectionOutput>(buffer);
            Assert.Equal(CloudResult.Maintenance, back.Result);
            Assert.Equal("Back soon", back.Message);
            Assert.Equal("P-9", back.CloudPayrollID);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), back.LastSyncTime);
        }
    }
}
