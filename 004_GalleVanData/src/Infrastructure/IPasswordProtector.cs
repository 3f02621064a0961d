namespace GalleVan.Data.Infrastructure;

/// <summary>
/// Encrypts and decrypts sensitive values for storage in local configuration.
/// </summary>
public interface IPasswordProtector
{
    /// <summary>Encrypts a plaintext string.</summary>
    string Encrypt(string plaintext);

    /// <summary>Decrypts an encrypted string, returning the original plaintext.</summary>
    string Decrypt(string encrypted);
}
