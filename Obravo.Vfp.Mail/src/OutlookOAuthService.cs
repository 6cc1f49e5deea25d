using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Identity.Client;

namespace Obravo.Vfp.Mail;

/// <summary>
/// Servicio de autenticación OAuth 2.0 para Outlook/Office 365
/// Utiliza el flujo interactivo del navegador para obtener tokens
/// </summary>
public class OutlookOAuthService
{
    /// <summary>
    /// The account list, silent lookup and interactive sign-in all go through this one client, so
    /// they share the same token cache.
    /// </summary>
    private readonly IPublicClientApplication _app;
    private static readonly string[] Scopes = ["https://outlook.office.com/SMTP.Send"];
    private static string _cacheFileName = string.Empty;
    private AuthenticationResult? _authResult;

    /// <summary>
    /// Inicializa una nueva instancia del servicio OAuth
    /// </summary>
    /// <param name="clientId">ID de aplicación (Application/Client ID) de Azure</param>
    /// <param name="tenantId">ID del tenant o "common" para multi-tenant</param>
    public OutlookOAuthService(string clientId, string tenantId)
    {
        // The cache file path is static and is overwritten by each new instance, so every instance
        // reads and writes the cache file of the latest one constructed.
        _cacheFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty,
      "cache_oauth_office365.json");

        _app = PublicClientApplicationBuilder
            .Create(clientId)
            .WithAuthority(AzureCloudInstance.AzurePublic, tenantId, true)
            .WithRedirectUri("http://localhost")
            .Build();

        // These hooks load the file before MSAL reads the cache and save it after, so a sign-in
        // survives process restarts.
        _app.UserTokenCache.SetBeforeAccess(TokenCacheBeforeAccess);
        _app.UserTokenCache.SetAfterAccess(TokenCacheAfterAccess);
    }

    private static void TokenCacheBeforeAccess(TokenCacheNotificationArgs args)
    {
        if (File.Exists(_cacheFileName))
        {
            var data = File.ReadAllBytes(_cacheFileName);
            args.TokenCache.DeserializeMsalV3(data);
        }
    }
    private static void TokenCacheAfterAccess(TokenCacheNotificationArgs args)
    {
        // The file is rewritten only when MSAL reports a change, which avoids a disk write on
        // every silent lookup.
        if (args.HasStateChanged)
        {
            var data = args.TokenCache.SerializeMsalV3();
            File.WriteAllBytes(_cacheFileName, data);
        }
    }

    /// <summary>
    /// Obtiene un token de acceso válido, solicitando autenticación interactiva si es necesario
    /// </summary>
    /// <returns>Token de acceso OAuth 2.0</returns>
    public string GetAccessToken()
    {
        var accounts = _app.GetAccountsAsync().GetAwaiter().GetResult();
        // Only the first cached account is tried; when there is none, the silent call throws
        // MsalUiRequiredException and falls through to the browser prompt.
        var account = accounts.FirstOrDefault();

        try
        {
            _authResult = _app.AcquireTokenSilent(Scopes, account).ExecuteAsync().GetAwaiter().GetResult();
        }
        catch (MsalUiRequiredException)
        {
            // The interactive call runs on a thread-pool thread, so blocking here does not wait on
            // a continuation queued to the caller's synchronization context.
            _authResult = Task.Run(async () =>
                await _app.AcquireTokenInteractive(Scopes)
                    .WithPrompt(Prompt.SelectAccount)
                    .ExecuteAsync()).GetAwaiter().GetResult();
        }

        // The result is kept so that GetUserEmail can report the account that signed in last.
        return _authResult.AccessToken;
    }

    /// <summary>
    /// Obtiene un token de acceso de forma asíncrona
    /// </summary>
    /// <returns>Token de acceso OAuth 2.0</returns>
    public async Task<string> GetAccessTokenAsync()
    {
        var accounts = await _app.GetAccountsAsync();
        var account = accounts.FirstOrDefault();

        try
        {
            _authResult = await _app.AcquireTokenSilent(Scopes, account).ExecuteAsync();
        }
        catch (MsalUiRequiredException)
        {
            // SelectAccount lets the user choose or add an account instead of reusing a stale one.
            _authResult = await _app.AcquireTokenInteractive(Scopes)
                .WithPrompt(Prompt.SelectAccount)
                .ExecuteAsync();
        }

        return _authResult.AccessToken;
    }

    /// <summary>
    /// Obtiene el email del usuario autenticado
    /// </summary>
    /// <returns>Email del usuario o null si no está autenticado</returns>
    public string? GetUserEmail()
    {
        // This returns null until a token has been obtained by this instance.
        return _authResult?.Account?.Username;
    }
}
