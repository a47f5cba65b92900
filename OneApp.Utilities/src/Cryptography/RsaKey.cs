using System.Security.Cryptography;

namespace OneApp.Utilities.Cryptography;

/// <summary>
/// An RSA key: either a new key pair of the given size, or a product's public key read from PEM
/// text (or its Base64 body). Encryption uses PKCS#1 v1.5 padding.
/// </summary>
public class RsaKey : IDisposable
{
    private readonly RSA _rsa;

    public RsaKey(int keyLengthInBits)
    {
        _rsa = RSA.Create(keyLengthInBits);
    }

    public RsaKey(string publicKey)
    {
        _rsa = RSA.Create();
        var text = publicKey.Trim();
        if (text.Contains("-----BEGIN", StringComparison.Ordinal))
        {
            _rsa.ImportFromPem(text);
            return;
        }

        var der = Convert.FromBase64String(text);
        try
        {
            _rsa.ImportSubjectPublicKeyInfo(der, out _);
        }
        catch (CryptographicException)
        {
            _rsa.ImportRSAPublicKey(der, out _);
        }
    }

    public string ExportPublicKeyPem()
    {
        return _rsa.ExportSubjectPublicKeyInfoPem();
    }

    public byte[] Encrypt(byte[] data)
    {
        return _rsa.Encrypt(data, RSAEncryptionPadding.Pkcs1);
    }

    public byte[] Decrypt(byte[] data)
    {
        return _rsa.Decrypt(data, RSAEncryptionPadding.Pkcs1);
    }

    public void Dispose()
    {
        _rsa.Dispose();
    }
}
