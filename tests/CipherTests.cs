/*
 * Checks that text encrypted with one passphrase decrypts back to itself with that passphrase, and
 * not with another.
 */
using EncryptStringSample;
using Xunit;

public class CipherTests
{
    [Fact]
    public void Decrypt_gives_back_the_text_only_with_the_same_passphrase()
    {
        string secret = StringCipher.Encrypt("level 7 unlocked", "pass-one");
        Assert.Equal("level 7 unlocked", StringCipher.Decrypt(secret, "pass-one"));
        Assert.NotEqual("level 7 unlocked", StringCipher.Decrypt(secret, "pass-two"));
    }
}
