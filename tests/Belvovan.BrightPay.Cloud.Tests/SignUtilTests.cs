using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Belvovan.BrightPay.Cloud.Common.Util;
using Xunit;

namespace Belvovan.BrightPay.Cloud.Tests
{
    public class SignUtilTests
    {
        [Fact]
        public void SignedRequestCarriesHmacOfItsCanonicalForm()
        {
            byte[] key = Encoding.UTF8.GetBytes("client-secret-key");
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1/api/client?x=1");
            request.Method = "POST";
            request.Headers.Add("bp-client-action", "get-payroll-list");
            request.Headers.Add("bp-payload-hash", "abc123");
            request.ContentLength = 5;

            string signature = SignUtil.SignRequest(request, "KEY-1", key);

            string requestId = request.Headers["bp-request-id"];
            string timestamp = request.Headers["bp-request-timestamp"];
            Assert.True(Guid.TryParse(requestId, out _));
            Assert.Matches(@"^\d{8}T\d{6}Z$", timestamp);

            string canonical = "POST\n/api/client\n\n" +
                "bp-client-action:get-payroll-list\n" +
                "bp-key-id:KEY-1\n" +
                "bp-payload-hash:abc123\n" +
                "bp-request-id:" + requestId + "\n" +
                "bp-request-timestamp:" + timestamp + "\n" +
                "content-length:5\n" +
                "host:127.0.0.1\n";
            string expected;
            using (var hmac = new HMACSHA256(key))
                expected = BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(canonical))).Replace("-", "").ToLower();

            Assert.Equal(expected, signature);
            Assert.Equal(expected, request.Headers["bp-authorization"]);
            Assert.Equal("bp-client-action;bp-key-id;bp-payload-hash;bp-request-id;bp-request-timestamp;content-length;host",
                request.Headers["bp-signed-headers"]);

            // A request already signed keeps its signature and headers when signed again.
            Assert.Equal(expected, SignUtil.SignRequest(request, "KEY-1", key));
            Assert.Equal(requestId, request.Headers["bp-request-id"]);
            Assert.Equal(expected, request.Headers["bp-authorization"]);
        }

        [Fact]
        public void HmacSha1HashIsKeyedWithTheGivenKey()
        {
            byte[] key = Encoding.UTF8.GetBytes("client-secret-key");
            byte[] data = Encoding.UTF8.GetBytes("payload");

            SignUtil.CalculateHMACSHA1Hash(data, 0, data.Length, key, out string hash);

            using (var hmac = new HMACSHA1(key))
                Assert.Equal(BitConverter.ToString(hmac.ComputeHash(data)).Replace("-", "").ToLower(), hash);
        }
    }
}
