/*
 * Pairs a session id with an AES key built from the 32 bytes agreed during session setup, and
 * passes every string or byte encryption and decryption straight to that key.
 */
using OneApp.Dratedex.Api.Common.Cryptography;

namespace OneApp.Dratedex.Api.Security;

public class RalvinexSecuritySession : IRalvinexSecuritySession
{
    public RalvinexSecuritySession(string sessionId, byte[] keyAndIv)
    {
        // A null array also fails here, because the null-conditional length compares unequal to
        // 32.
        if (keyAndIv?.Length != 32)
        {
            throw new ArgumentException("The combination of key and IV needs to be exactly 32 bytes long", nameof(keyAndIv));
        }

        SessionId = sessionId;
        Key = new AesKey(keyAndIv);
    }

    public string SessionId { get; }

    private AesKey Key { get; }

    public string Encrypt(string input)
    {
        return Key.Encrypt(input);
    }

    public byte[] Encrypt(byte[] input)
    {
        return Key.Encrypt(input);
    }

    public string Decrypt(string input)
    {
        return Key.Decrypt(input);
    }

    public byte[] Decrypt(byte[] input)
    {
        return Key.Decrypt(input);
    }
}
