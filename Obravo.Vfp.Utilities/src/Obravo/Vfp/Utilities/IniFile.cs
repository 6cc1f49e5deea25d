using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace Obravo.Vfp.Utilities;

/// <summary>
/// A class to manage reading and writing INI configuration files.
/// </summary>
public class IniFile
{
    #region Win32 API Imports
#pragma warning disable SYSLIB1054

    [DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
    private static extern int GetPrivateProfileSectionNames(string lpReturnBuffer, int nSize, string lpFileName);

    [DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
    private static extern int GetPrivateProfileSection(
        string lpAppName, // points to section name
        string lpReturnedString, // points to return buffer
        int nSize, // size of return buffer
        string lpFileName); // points to initialization filename

    [DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
    private static extern int GetPrivateProfileString(
        string lpAppName, // points to section name
        string lpKeyName, // points to key name
        string lpDefault, // points to default string
        string lpReturnedString, // points to destination buffer
        int nSize, // size of destination buffer
        string lpFileName); // points to initialization filename

    [DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
    private static extern int WritePrivateProfileString(
        string lpAppName, // pointer to section name
        string lpKeyName, // pointer to key name
        string lpString, // pointer to string to add
        string lpFileName); // pointer to initialization filename

#pragma warning restore SYSLIB1054
    #endregion Win32 API Imports

    private readonly string _fileName;

    /// <summary>
    /// Initializes a new instance of the <see cref="IniFile" /> class
    /// This constructor requires the path and name for the file to read from or write to 
    /// </summary>
    /// <param name="fileName">Path to INI file. e.g.  "f:/Inifiles/0004_11_Client_2006-2007_v1_1Client_WP.ini"</param>
    public IniFile(string fileName)
    {
        // A relative name is made absolute here, so the file checks and the profile API, which
        // would look for it in the Windows folder, use the same file.
        this._fileName = Path.GetFullPath(fileName ?? throw new ArgumentNullException(nameof(fileName)));
    }

    #region Private Methods
    /// <summary>
    /// Deletes a key from an INI file.
    /// </summary>
    /// <param name="key">INI file key.</param>
    /// <param name="section">INI file section.</param>
    /// <param name="iniFile">INI file name with path where the key is to be deleted.</param>
    /// <returns>Operation result. 0 if fail.</returns>
    private static int IniDeleteKey(string iniFile, string section, string key)
    {
        // Writing the key, with a null value will delete the key
        return WritePrivateProfileString(section, key, null, iniFile);
    }

    /// <summary>
    /// Deletes a section from an INI file.
    /// </summary>
    /// <param name="section">INI file section to be deleted.</param>
    /// <param name="iniFile">INI file name with path where the section is to be deleted.</param>
    /// <returns>Operation result. 0 if fail.</returns>
    private static int IniDeleteSection(string iniFile, string section)
    {
        // Writing the section, with null key and value will delete the section
        return WritePrivateProfileString(section, null, null, iniFile);
    }

    /// <summary>
    /// This method will return the value of specified key in a specified section.
    /// </summary>
    /// <param name="fileName">INI file name with path.</param>
    /// <param name="section">INI file section name.</param>
    /// <param name="keyName">INI file key name</param>
    /// <param name="defaultValue">Value returned when operation fails or no data is found.</param>
    /// <returns>Value of the key, defaultValue if operation failed or no data is found.</returns>
    private static string IniRead(string fileName, string section, string keyName, string defaultValue)
    {
        // Initial Buffer size, doubled while the value fills it (a cut value is nSize - 1 long)
        var buffer = new string('\0', 255);

        int length;
        while ((length = GetPrivateProfileString(section, keyName, defaultValue, buffer, buffer.Length, fileName)) == buffer.Length - 1)
        {
            buffer = new string('\0', buffer.Length * 2);
        }

        if (length == 0)
        {
            // No data found, Return the default value
            return defaultValue;
        }

        // Trims excess memory from buffer
        buffer = buffer.Substring(0, length).TrimEnd('\0');

        return buffer;
    }

    /// <summary>
    /// Writes a new value or updates existing values in an INI file.
    /// </summary>
    /// <param name="fileName">INI file name with path.</param>
    /// <param name="section">Section to hold the values</param>
    /// <param name="keyName">Key to hold the value</param>
    /// <param name="value">The value for key</param>
    /// <returns>Operation result. 0 if fail.</returns>
    private static int IniWrite(string fileName, string section, string keyName, string value)
    {
        // Writes a String value to the Inifile
        return WritePrivateProfileString(section, keyName, value, fileName);
    }

    /// <summary>
    /// This method will return the key/vlaue pairs of a sepcified section.
    /// </summary>
    /// <param name="fileName">INI file name with path.</param>
    /// <param name="section">INI file section.</param>
    /// <returns>Key/Value pairs of the values. When operation failed this method will return an empty array.</returns>
    private static string[] IniGetSection(string fileName, string section)
    {
        // Initial Buffer size
        var buffer = new string('\0', 32767);

        int length = GetPrivateProfileSection(section, buffer, buffer.Length, fileName);

        if (length <= 0)
        {
            return Array.Empty<string>();
        }

        // Trim unused memory from buffer
        buffer = buffer.Substring(0, length - 1).TrimEnd('\0');

        string[] keyPairs = buffer.Split('\0');

        var data = new List<string>();

        foreach (string keyPair in keyPairs)
        {
            if (!string.IsNullOrEmpty(keyPair))
            {
                int pos = keyPair.IndexOf('=');

                if (pos >= 0)
                {
                    string key = keyPair.Substring(0, pos).Trim();
                    string value = keyPair.Substring(pos + 1).Trim();
                    data.Add(key);
                    data.Add(value);
                }
            }
        }

        return data.ToArray();
    }

    /// <summary>
    /// This method will return all the section names from an INI file.
    /// </summary>
    /// <param name="fileName">INI file name with path information.</param>
    /// <returns>Array of section names. When method failes, this method will return an empty array.</returns>
    private static string[] IniGetSections(string fileName)
    {
        // Initial Buffer size
        var tempBuffer = new string('\0', 32767);

        // Get all section names from the INI file (32767 is max buffer size)
        int bytesReturned = GetPrivateProfileSectionNames(tempBuffer, tempBuffer.Length, fileName);

        if (bytesReturned <= 0)
        {
            return Array.Empty<string>();
        }

        // Trim unused memory from buffer
        tempBuffer = tempBuffer.Substring(0, bytesReturned - 1).TrimEnd('\0');

        return tempBuffer.Split('\0');
    }

    #endregion

    #region Public Methods with Exception Handling

    /// <summary>
    /// Retrieves the current INI file name associated with this instance.
    /// </summary>
    /// <returns>
    /// The full name of the INI file that this instance is currently managing,
    /// including the directory path and file name.
    /// </returns>
    /// <remarks>
    /// This method returns the file name that was specified during instance 
    /// creation, made absolute.
    /// </remarks>
    public string GetCurrentFileName()
    {
        return _fileName;
    }

    /// <summary>
    /// Retrieves a list of all section names in the configuration file.
    /// </summary>
    /// <returns>
    /// An array of strings containing the names of all sections within the configuration file.
    /// Returns an empty array if the configuration file is empty or cannot be accessed.
    /// </returns>
    public string[] GetSections()
    {
        return IniGetSections(_fileName);
    }

    /// <summary>
    /// Deletes a section from the configuration file.
    /// </summary>
    /// <param name="section"></param>
    /// <returns></returns>
    public bool DeleteSection(string section)
    {
        return IniDeleteSection(_fileName, section) == 1;
    }

    /// <summary>
    /// Retrieves all key-value pairs from a specified section.
    /// </summary>
    /// <param name="section">
    /// The section name whose properties should be retrieved.
    /// </param>
    /// <returns>
    /// An array of strings where even indices contain property names and odd indices 
    /// contain their corresponding values. Returns an empty array if the section 
    /// doesn't exist or contains no properties.
    /// </returns>
    public string[] GetProperties(string section)
    {
        return IniGetSection(_fileName, section);
    }

    /// <summary>
    /// Deletes a property from a section of the configuration file.
    /// </summary>
    /// <param name="section"></param>
    /// <param name="property"></param>
    /// <returns></returns>
    public bool Delete(string section, string property)
    {
        //Validate against null or empty
        if (string.IsNullOrWhiteSpace(section))
        {
            throw new ArgumentException("Section cannot be null or empty", nameof(section));
        }
        if (string.IsNullOrWhiteSpace(property))
        {
            throw new ArgumentException("Property cannot be null or empty", nameof(property));
        }

        try
        {
            return IniDeleteKey(_fileName, section, property) == 1;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Determines whether a specific property exists within a section.
    /// </summary>
    /// <param name="section">The section name to check. Cannot be null or empty.</param>
    /// <param name="property">The property name to look for. Cannot be null or empty.</param>
    /// <returns>True if the property exists in the specified section, false otherwise.</returns>
    /// <exception cref="ArgumentException">Thrown when section or property is null or empty</exception>
    public bool Exists(string section, string property)
    {
        //Validate against null or empty
        if (string.IsNullOrWhiteSpace(section))
        {
            throw new ArgumentException("Section cannot be null or empty", nameof(section));
        }
        if (string.IsNullOrWhiteSpace(property))
        {
            throw new ArgumentException("Property cannot be null or empty", nameof(property));
        }

        if (!File.Exists(_fileName))
        {
            return false;
        }

        try
        {
            var sections = IniGetSections(_fileName);

            foreach (string sec in sections)
            {
                if (string.Equals(sec, section, StringComparison.InvariantCultureIgnoreCase))
                {
                    var props = IniGetSection(_fileName, section);

                    for (int i = 0; i < props.Length; i += 2)
                    {
                        if (string.Equals(props[i], property, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        catch
        {
            return false;
        }

        return false;
    }

    /// <summary>
    /// Gets a string value from INI file.
    /// </summary>
    /// <param name="section">INI section name. Cannot be null or empty.</param>
    /// <param name="property">The property name. Cannot be null or empty.</param>
    /// <param name="defaultValue">Value returned if property doesn't exist.</param>
    /// <returns>The property value if it exists; defaultValue otherwise.</returns>
    /// <exception cref="ArgumentException">
    /// Thrown when section or property is null or empty
    /// </exception>
    public string Get(string section, string property, string defaultValue = null)
    {
        //Validate against null or empty
        if (string.IsNullOrWhiteSpace(section))
        {
            throw new ArgumentException("Section cannot be null or empty", nameof(section));
        }
        if (string.IsNullOrWhiteSpace(property))
        {
            throw new ArgumentException("Property cannot be null or empty", nameof(property));
        }

        if (!File.Exists(_fileName))
        {
            return defaultValue;
        }

        try
        {
            return IniRead(_fileName, section, property, defaultValue);
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Gets an integer value from INI file.
    /// </summary>
    /// <param name="section">INI section name</param>
    /// <param name="property">Property name</param>
    /// <param name="defaultValue">Value if property doesn't exist</param>
    /// <returns>Integer value or default if not found</returns>
    public int GetInt(string section, string property, int defaultValue = 0)
    {
        try
        {
            return int.TryParse(Get(section, property, defaultValue.ToString()), out int result)
                ?
                result : defaultValue;
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Gets a boolean value from INI file.
    /// </summary>
    /// <param name="section">INI section name</param>
    /// <param name="property">Property name</param>
    /// <param name="defaultValue">Value if property doesn't exist</param>
    /// <returns>Boolean value or default if not found</returns>
    public bool GetBool(string section, string property, bool defaultValue = false)
    {
        try
        {
            var val = Get(section, property, defaultValue.ToString().ToLower());
            return val.ToLowerInvariant() switch
            {
                "off" or "no" or "disabled" or "false" or "0" or "f" or "n" => false,
                "yes" or "on" or "enabled" or "true" or "1" or "t" or "y" => true,
                _ => defaultValue
            };
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Gets a double value from INI file.
    /// </summary>
    /// <param name="section">INI section name</param>
    /// <param name="property">Property name</param>
    /// <param name="defaultValue">Value if property doesn't exist</param>
    /// <returns>Double value or default if not found</returns>
    public double GetDouble(string section, string property, double defaultValue = 0.0)
    {
        try
        {
            return double.TryParse(Get(section, property, defaultValue.ToString(CultureInfo.InvariantCulture)),
                NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture,
                out double result)
                ? result : defaultValue;
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Gets a DateTime value from INI file.
    /// </summary>
    /// <param name="section">INI section name</param>
    /// <param name="property">Property name</param>
    /// <param name="defaultValue">Value if property doesn't exist</param>
    /// <returns>DateTime value or default if not found</returns>
    public DateTime GetDateTime(string section, string property, DateTime defaultValue = default)
    {
        try
        {
            return DateTime.TryParse(Get(section, property, defaultValue.ToString("yyyy/MM/dd")), out DateTime result)
                ? result : defaultValue;
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Sets a string value in the INI file.
    /// </summary>
    /// <param name="section">The target section name. Cannot be null or empty.</param>
    /// <param name="property">The target property name. Cannot be null or empty.</param>
    /// <param name="value">The value to set (can be null).</param>
    /// <returns>True if the value was successfully set; otherwise, false.</returns>
    /// <exception cref="ArgumentException">
    /// Thrown when section or property is null or empty
    /// </exception>
    public bool Set(string section, string property, string value)
    {
        //Validate against null or empty
        if (string.IsNullOrWhiteSpace(section))
        {
            throw new ArgumentException("Section cannot be null or empty", nameof(section));
        }
        if (string.IsNullOrWhiteSpace(property))
        {
            throw new ArgumentException("Property cannot be null or empty", nameof(property));
        }

        try
        {
            return IniWrite(_fileName, section, property, value) == 1;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Sets an integer value in the INI file.
    /// </summary>
    /// <param name="section">Section name</param>
    /// <param name="property">Property name</param>
    /// <param name="value">Integer value to set</param>
    /// <returns>True if successful, false otherwise</returns>
    public bool SetInt(string section, string property, int value)
    {
        return Set(section, property, value.ToString());
    }

    /// <summary>
    /// Sets a boolean value in the INI file.
    /// </summary>
    /// <param name="section">Section name</param>
    /// <param name="property">Property name</param>
    /// <param name="value">Boolean value to set</param>
    /// <returns>True if successful, false otherwise</returns>
    public bool SetBool(string section, string property, bool value)
    {
        return Set(section, property, value ? "1" : "0");
    }

    /// <summary>
    /// Sets a double value in the INI file.
    /// </summary>
    /// <param name="section">Section name</param>
    /// <param name="property">Property name</param>
    /// <param name="value">Double value to set</param>
    /// <returns>True if successful, false otherwise</returns>
    public bool SetDouble(string section, string property, double value)
    {
        return Set(section, property, value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Sets a DateTime value in the INI file.
    /// </summary>
    /// <param name="section">Section name</param>
    /// <param name="property">Property name</param>
    /// <param name="value">DateTime value to set</param>
    /// <returns>True if successful, false otherwise</returns>
    public bool SetDateTime(string section, string property, DateTime value)
    {
        return Set(section, property, value.ToString("yyyy/MM/dd"));
    }

    /// <summary>
    /// Reads a value from an INI file without throwing exceptions. Returns an empty string if an error occurs.
    /// </summary>
    /// <param name="fileName">The path and name of the INI file.</param>
    /// <param name="section">The section name in the INI file.</param>
    /// <param name="property">The property name whose value is to be fetched.</param>
    /// <param name="defaultValue">The default value to return if the property is not found.</param>
    /// <returns>The value of the specified key or an empty string in case of an error.</returns>
    public static string SafeIniRead(string fileName, string section, string property, string defaultValue)
    {
        try
        {
            return IniRead(fileName, section, property, defaultValue);
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Writes a value to an INI file without throwing exceptions.
    /// </summary>
    /// <param name="fileName">The path and name of the INI file.</param>
    /// <param name="section">The section name in the INI file.</param>
    /// <param name="property">The property name to write the value to.</param>
    /// <param name="value">The value to write.</param>
    public static void SafeIniWrite(string fileName, string section, string property, string value)
    {
        try
        {
            IniWrite(fileName, section, property, value);
        }
        catch
        {
            // Catch the exception and do nothing.
        }
    }
    #endregion
}
