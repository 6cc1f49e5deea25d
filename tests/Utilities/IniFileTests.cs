/*
 * Checks the INI file wrapper on a per-test temp path that Dispose removes. Writes create the
 * file, and section and key lookups ignore case while keeping the first spelling. Typed getters
 * and setters round-trip and fall back to their defaults on missing or unparseable values.
 * Sections and keys can be listed, tested and deleted, and blank section or key names throw
 * ArgumentException naming the offending parameter.
 */
using System;
using System.IO;
using Obravo.Vfp.Utilities;
using Xunit;

namespace Security.Tests.Utilities;

public class IniFileTests : IDisposable
{
    /// <summary>
    /// A GUID in the name keeps parallel tests from sharing a file.
    /// </summary>
    private readonly string _path = Path.Combine(Path.GetTempPath(), $"ini-{Guid.NewGuid():N}.ini");

    public void Dispose() => File.Delete(_path);

    [Fact]
    public void Set_CreatesTheFile_AndGetReadsItBackIgnoringCase()
    {
        var ini = new IniFile(_path);

        Assert.True(ini.Set("Main", "Name", "Café València"));
        Assert.True(File.Exists(_path));
        Assert.Equal("Café València", ini.Get("Main", "Name"));

        // Setting name with different case overwrites the existing Name entry, which keeps its
        // original spelling in GetProperties.
        Assert.True(ini.Set("Main", "name", "Obravo"));
        Assert.Equal("Obravo", ini.Get("MAIN", "NAME"));
        Assert.Equal(new[] { "Name", "Obravo" }, ini.GetProperties("main"));
    }

    [Fact]
    public void TypedSettersAndGetters_RoundTrip()
    {
        var ini = new IniFile(_path);
        ini.SetInt("S", "Int", -42);
        ini.SetBool("S", "On", true);
        ini.SetBool("S", "Off", false);
        ini.SetDouble("S", "Double", 1234.5);
        ini.SetDateTime("S", "Date", new DateTime(2024, 2, 29));
        ini.Set("S", "Text", "yes");
        ini.Set("S", "Upper", "TRUE");
        ini.Set("S", "Unknown", "maybe");

        Assert.Equal(-42, ini.GetInt("S", "Int"));
        Assert.True(ini.GetBool("S", "On"));
        Assert.False(ini.GetBool("S", "Off", true));
        // Text reads yes and Upper reads TRUE, and both count as true; maybe yields the given
        // default true, and an Int read of yes yields the default 7.
        Assert.True(ini.GetBool("S", "Text"));
        Assert.True(ini.GetBool("S", "Upper"));
        Assert.True(ini.GetBool("S", "Unknown", true));
        Assert.Equal(1234.5, ini.GetDouble("S", "Double"));
        Assert.Equal(new DateTime(2024, 2, 29), ini.GetDateTime("S", "Date"));
        Assert.Equal(7, ini.GetInt("S", "Text", 7));
    }

    [Fact]
    public void SectionsProperties_ExistsAndDeletes()
    {
        var ini = new IniFile(_path);
        // The value " 1 " is read back below as 1, so values are trimmed.
        ini.Set("One", "A", " 1 ");
        ini.Set("One", "B", "2");
        ini.Set("Two", "C", "3");

        Assert.Equal(new[] { "One", "Two" }, ini.GetSections());
        // GetProperties returns one flat array alternating key and value.
        Assert.Equal(new[] { "A", "1", "B", "2" }, ini.GetProperties("One"));
        Assert.True(ini.Exists("two", "c"));
        Assert.False(ini.Exists("Two", "A"));
        Assert.False(ini.Exists("Three", "C"));

        Assert.True(ini.Delete("One", "A"));
        Assert.Equal(new[] { "B", "2" }, ini.GetProperties("One"));
        Assert.True(ini.DeleteSection("one"));
        Assert.Equal(new[] { "Two" }, ini.GetSections());
        Assert.Empty(ini.GetProperties("One"));
    }

    [Fact]
    public void MissingFileOrKey_GivesTheDefaults()
    {
        var ini = new IniFile(_path);
        Assert.Equal("fallback", ini.Get("S", "K", "fallback"));
        Assert.Null(ini.Get("S", "K"));
        Assert.False(ini.Exists("S", "K"));
        Assert.Empty(ini.GetSections());
        Assert.Equal(5, ini.GetInt("S", "K", 5));

        ini.Set("S", "Other", "x");
        Assert.Equal("fallback", ini.Get("S", "K", "fallback"));
        Assert.Equal(2.5, ini.GetDouble("S", "K", 2.5));
        Assert.Equal("fallback", IniFile.SafeIniRead(_path, "Nope", "K", "fallback"));
    }

    [Theory]
    [InlineData("", "Key")]
    [InlineData(" ", "Key")]
    [InlineData("Section", "")]
    [InlineData("Section", null)]
    public void EmptyNames_ThrowArgumentException(string section, string property)
    {
        var ini = new IniFile(_path);
        // The section is checked first; when the section is valid, an empty or null key must be
        // reported as property.
        var name = string.IsNullOrWhiteSpace(section) ? "section" : "property";

        Assert.Equal(name, Assert.Throws<ArgumentException>(() => ini.Get(section, property)).ParamName);
        Assert.Equal(name, Assert.Throws<ArgumentException>(() => ini.Set(section, property, "v")).ParamName);
        Assert.Equal(name, Assert.Throws<ArgumentException>(() => ini.Exists(section, property)).ParamName);
        Assert.Equal(name, Assert.Throws<ArgumentException>(() => ini.Delete(section, property)).ParamName);
    }
}
