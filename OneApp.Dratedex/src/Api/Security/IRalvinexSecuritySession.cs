/*
 * Declares a session, identified by SessionId, with paired Encrypt and Decrypt for strings and
 * byte arrays.
 */
namespace OneApp.Dratedex.Api.Security;

public interface IRalvinexSecuritySession
{
    string SessionId { get; }

    string Encrypt(string input);

    byte[] Encrypt(byte[] input);

    string Decrypt(string input);

    byte[] Decrypt(byte[] input);
}
