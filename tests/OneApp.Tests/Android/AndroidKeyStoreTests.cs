using System.Security.Cryptography;
using System.Text;
using Java.Security;
using Javax.Crypto.Spec;
using OneApp.Platforms.Android;
using Xunit;

namespace OneApp.Tests.Android;

public class AndroidKeyStoreTests
{
    [Fact]
    public void ALegacyValueIsReadFromItsIvCipherTextAndTag()
    {
        var key = RandomNumberGenerator.GetBytes(32);
        KeyStore.GetInstance("AndroidKeyStore").SetKey("tests.xamarinessentials", new SecretKeySpec(key, "AES"));
        var iv = RandomNumberGenerator.GetBytes(12);
        var plain = Encoding.UTF8.GetBytes("access-token");
        var cipherText = new byte[plain.Length];
        var tag = new byte[16];
        using (var aes = new AesGcm(key, 16))
        {
            aes.Encrypt(iv, plain, cipherText, tag);
        }

        var data = iv.Concat(cipherText).Concat(tag).ToArray();
        var store = new AndroidKeyStore(global::Android.App.Application.Context, "tests.xamarinessentials", false);

        Assert.Equal("access-token", store.Decrypt(data));
        data[12] ^= 1;
        Assert.ThrowsAny<CryptographicException>(() => store.Decrypt(data));
        Assert.Throws<InvalidOperationException>(() => new AndroidKeyStore(global::Android.App.Application.Context, "other", false).Decrypt(data));
    }
}
