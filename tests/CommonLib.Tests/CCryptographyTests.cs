/*
 * xUnit checks on CCryptography. One test runs an encrypt/decrypt round trip on mixed Japanese and
 * ASCII text. Another expects an empty string from DecryptBytes for null, empty or 7-byte input. A
 * third checks upper-case hex conversion in both directions.
 */
using VR_Cryptography;
using Xunit;

namespace CommonLib.Tests
{
    public class CCryptographyTests
    {
        [Fact]
        public void EncryptThenDecryptGivesTheTextBack()
        {
            byte[] encrypted = CCryptography.EncryptString("パスワード pass123");

            // A length that is a multiple of 8 shows the ciphertext is padded to whole 8-byte
            // blocks.
            Assert.Equal(0, encrypted.Length % 8);
            Assert.Equal("パスワード pass123", CCryptography.DecryptBytes(encrypted));
            // App.config の DesKey で暗号化され、既定の鍵による結果とは違う
            Assert.NotEqual("4A7D59C4CD4F176DA12603A8F4D7993F", CCryptography.ToHexString(CCryptography.EncryptString("パスワード")));
        }

        [Fact]
        public void DecryptBytesReturnsEmptyForInvalidData()
        {
            Assert.Equal(string.Empty, CCryptography.DecryptBytes(null));
            Assert.Equal(string.Empty, CCryptography.DecryptBytes(new byte[0]));
            Assert.Equal(string.Empty, CCryptography.DecryptBytes(new byte[7]));
        }

        [Fact]
        public void HexStringConvertsBothWays()
        {
            Assert.Equal("0102FF", CCryptography.ToHexString(new byte[] { 0x01, 0x02, 0xFF }));
            Assert.Equal(new byte[] { 0x01, 0x02, 0xFF }, CCryptography.FromHexString("0102FF"));
        }
    }
}
