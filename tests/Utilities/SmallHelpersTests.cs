/*
 * Checks small utilities. The simple cipher round-trips text with accented and non-Latin
 * characters, and returns text unchanged for a null, empty or whitespace password. ThrowHelper
 * reports the caller's argument expression as the parameter name.
 */
using System;
using Obravo.Vfp.Utilities;
using Xunit;

namespace Security.Tests.Utilities;

public class SmallHelpersTests
{
    [Fact]
    public void VerySimpleCypher_RoundTrips()
    {
        const string plain = "Usuari: Núria Çaña, 42 ~!";
        var encrypted = VerySimpleCypher.EncryptStr(plain, "clau");

        Assert.NotEqual(plain, encrypted);
        Assert.Equal(plain, VerySimpleCypher.DecryptStr(encrypted, "clau"));

        const string wide = "Preu: 12 € — Łódź";
        Assert.Equal(wide, VerySimpleCypher.DecryptStr(VerySimpleCypher.EncryptStr(wide, "clau"), "clau"));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("")]
    [InlineData("   ")]
    public void VerySimpleCypher_BlankPassword_PassesTextThrough(string password)
    {
        Assert.Equal("text", VerySimpleCypher.EncryptStr("text", password));
        Assert.Equal("text", VerySimpleCypher.DecryptStr("text", password));
    }

    [Fact]
    public void ThrowIfNull_NamesTheArgument()
    {
        object customerRecord = null;

        // ParamName comes from the expression passed in, here the local variable's name.
        var ex = Assert.Throws<ArgumentNullException>(() => ThrowHelper.ThrowIfNull(customerRecord));

        Assert.Equal("customerRecord", ex.ParamName);
        ThrowHelper.ThrowIfNull(new object());
    }
}
