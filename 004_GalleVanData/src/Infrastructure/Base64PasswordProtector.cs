using System.Text;

namespace GalleVan.Data.Infrastructure;

/// <summary>
/// Default protector for connections.json: passwords are stored base64-encoded (obfuscated, not encrypted).
/// </summary>
public class Base64PasswordProtector : IPasswordProtector
{
    public static Base64PasswordProtector Instance { get; } = new();

    public string Encrypt(string plaintext) => Convert.ToBase64String(Encoding.UTF8.GetBytes(plaintext));

    public string Decrypt(string encrypted) => Encoding.UTF8.GetString(Convert.FromBase64String(encrypted));
}
