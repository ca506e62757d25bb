using System;
using System.Security.Cryptography;
using System.Text;
using Brivevio.Gestor.Forms;
using Xunit;

namespace Brivevio.Gestor.Tests
{
    public class CryptHelperTests
    {
        [Fact]
        public void CreateSha_gives_the_lower_case_sha1_hex_and_refuses_empty_text()
        {
            Assert.Equal("40bd001563085fc35165329ea1ff5c5ecbdbbeef", CryptHelper.CreateSha("123"));
            Assert.Throws<Exception>(() => CryptHelper.CreateSha(""));
        }
    }
}
