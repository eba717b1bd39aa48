// Stand-in for the maker's Encryption library, which cannot be had here. It decodes nothing:
// Password gives back the value as stored, and WebLicence always refuses, so the licence date
// stays behind the code's own check.
using System;

namespace Encryption
{
    public static class Decrypt
    {
        public static string Password(string value, byte[] key, byte[] salt) => value;

        public static string Password(string value, byte[] key, byte[] salt, string password) => value;

        public static string WebLicence(string value, string key) =>
            throw new NotSupportedException("The licence value cannot be decrypted here.");
    }
}
