/*
 * Covers silent token retrieval from a cache file. Each test writes a cache holding one account, a
 * refresh token and an unexpired SMTP.Send access token, builds the service with the client id and
 * a tenant, and expects the cached access token and the account's user name back without any
 * sign-in. Dispose deletes the file after every test so no cache carries into the next one. With
 * no token obtained yet, the user email is null.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Obravo.Vfp.Mail;
using Xunit;

namespace Security.Tests.Mail
{
    /// <summary>
    /// The service reads MSAL's token cache from cache_oauth_office365.json beside its assembly, as
    /// an earlier interactive sign-in leaves it; the tests write that file in MSAL's JSON format.
    /// </summary>
    public sealed class OutlookOAuthServiceTests : IDisposable
    {
        /// <summary>
        /// These ids are reused in every cache key and entry below, which keeps the keys consistent
        /// with the contents of their entries.
        /// </summary>
        private const string ClientId = "0d5c8a3e-4f6b-4c1e-9a8d-2b7e6f1c3a90";
        private const string Uid = "7c1f2e3d-0000-4000-8000-0000000000a1";
        private const string Tenant = "3b2a1c0d-0000-4000-8000-0000000000b2";

        private readonly string _cacheFile = Path.Combine(Path.GetDirectoryName(typeof(OutlookOAuthService).Assembly.Location), "cache_oauth_office365.json");

        public void Dispose() => File.Delete(_cacheFile);

        /// <summary>
        /// realm sets the tenant of the account and access-token entries while the home account id
        /// keeps the home tenant; expires is one hour ahead, so the token is still fresh when read.
        /// </summary>
        private void WriteCache(string accessToken, string realm = Tenant)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), expires = now + 3600;
            // common holds the two JSON fields that every account and credential entry shares.
            string home = $"{Uid}.{Tenant}", env = "login.microsoftonline.com", common = $"\"home_account_id\": \"{home}\", \"environment\": \"{env}\"";
            File.WriteAllText(_cacheFile, $@"{{
  ""Account"": {{ ""{home}-{env}-{realm}"": {{ {common}, ""realm"": ""{realm}"", ""local_account_id"": ""{Uid}"", ""username"": ""anna@obravo.cat"", ""authority_type"": ""MSSTS"" }} }},
  ""RefreshToken"": {{ ""{home}-{env}-refreshtoken-{ClientId}--"": {{ {common}, ""credential_type"": ""RefreshToken"", ""client_id"": ""{ClientId}"", ""secret"": ""refresh-secret"" }} }},
  ""AccessToken"": {{ ""{home}-{env}-accesstoken-{ClientId}-{realm}-https://outlook.office.com/smtp.send"": {{ {common}, ""credential_type"": ""AccessToken"", ""client_id"": ""{ClientId}"", ""secret"": ""{accessToken}"", ""realm"": ""{realm}"", ""target"": ""https://outlook.office.com/SMTP.Send"", ""cached_at"": ""{now}"", ""expires_on"": ""{expires}"", ""extended_expires_on"": ""{expires}"" }} }},
  ""IdToken"": {{}},
  ""AppMetadata"": {{ ""appmetadata-{env}-{ClientId}"": {{ ""environment"": ""{env}"", ""client_id"": ""{ClientId}"" }} }}
}}");
        }

        [Fact]
        public void GetUserEmail_IsNullBeforeAToken()
            => Assert.Null(new OutlookOAuthService(ClientId, "common").GetUserEmail());

        [Fact]
        public async Task TokenAndUserEmail_ComeSilentlyFromTheCacheFile()
        {
            WriteCache("access-secret-1");
            var service = new OutlookOAuthService(ClientId, "common");

            Assert.Equal("access-secret-1", service.GetAccessToken());
            Assert.Equal("anna@obravo.cat", service.GetUserEmail());

            // A fresh service over the rewritten cache must give the new secret, this time through
            // the async path.
            WriteCache("access-secret-2");
            var asyncService = new OutlookOAuthService(ClientId, "common");
            Assert.Equal("access-secret-2", await asyncService.GetAccessTokenAsync());
            Assert.Equal("anna@obravo.cat", asyncService.GetUserEmail());
        }

        [Fact]
        public void GetAccessToken_UsesTheTenantGiven()
        {
            const string guestTenant = "9e8d7c6b-0000-4000-8000-0000000000c3";
            // The entries carry the guest tenant as realm, and a service built with that tenant
            // must find them.
            WriteCache("guest-secret", guestTenant);

            Assert.Equal("guest-secret", new OutlookOAuthService(ClientId, guestTenant).GetAccessToken());
        }
    }
}
