/*
 * Redirects string lookups of a non-public DevExpress resource manager type to
 * XtraLocalizer.UserResourceManager through a Harmony postfix. Harmony calls TargetMethod to find
 * the GetString(string) overload. After each call, Postfix prefixes the name with the instance's
 * container type and keeps the DevExpress value only when the user manager returns null.
 */
using System;
using System.Linq;
using System.Reflection;

using DevExpress.Utils.Localization;

using HarmonyLib;

namespace DevExpress.CustomLocalization;

/// <summary>
/// Harmony patch for intercepting DevExpress resource lookups (GetString(string name)).
/// These are the resource lookups we can localize.
/// </summary>
[HarmonyPatch]
internal class XtraLocalizerPatch
{
    /// <summary>
    /// Found by reflection as the nested non-public XtraLocalizer type named
    /// DXComponentResourceManager; the target method and the field accessor below both rely on it.
    /// </summary>
    private static readonly Type _dxType = GetDXComponentResourceManagerType();
    private static readonly AccessTools.FieldRef<object, Type> containerTypeRef = AccessTools.FieldRefAccess<Type>(_dxType, "containerType");

    private static MethodBase? TargetMethod()
    {
        return _dxType?.GetMethod("GetString",
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
            null, [typeof(string)], null);
    }

    /// <summary>
    /// Runs after the original GetString, so __result already holds the DevExpress value.
    /// </summary>
    public static void Postfix(ref string __result, string name, object __instance)
    {
        var qualifiedName = GetQualifiedResourceName(GetDXComponentResourceManagerConstructorType(__instance)?.FullName, name);
        var result = XtraLocalizer.UserResourceManager.GetString(qualifiedName);
        if (result != null)
        {
            __result = result;
        }
        else // When FALLBACK
        {
            DevExpressResourceManager.Logger.Warn("[NOTFOUND] ({cultureName}) '{resourceName}' => {resourceValue}", System.Globalization.CultureInfo.CurrentUICulture, qualifiedName, __result);
        }
    }

    public static Type? GetDXComponentResourceManagerType()
    {
        return typeof(XtraLocalizer).GetNestedTypes(BindingFlags.NonPublic)
            .FirstOrDefault(static t => t.Name == "DXComponentResourceManager");
    }

    public static Type? GetDXComponentResourceManagerConstructorType(object instance)
    {
        return containerTypeRef(instance);
    }

    /// <summary>
    /// With container "App.Form1": "$this.Text" becomes "App.Form1.Text", "&gt;&gt;button1.Name"
    /// becomes "App.Form1.button1.Name", and "label1.Text" becomes "App.Form1.label1.Text". Replace
    /// changes every occurrence, not only the leading one.
    /// </summary>
    private static string GetQualifiedResourceName(string? containerName, string resourceName)
    {
        if (containerName == null)
        {
            return resourceName;
        }

        if (resourceName.StartsWith("$this", StringComparison.Ordinal))
        {
            return resourceName.Replace(oldValue: "$this", newValue: containerName);
        }

        if (resourceName.StartsWith(">>", StringComparison.Ordinal))
        {
            return resourceName.Replace(oldValue: ">>", newValue: $"{containerName}.");
        }

        if (resourceName.StartsWith($"{containerName}.", StringComparison.Ordinal))
        {
            return resourceName;
        }

        return $"{containerName}.{resourceName}";
    }
}
