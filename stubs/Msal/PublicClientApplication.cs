// Stand-in for the sign-in service's client library (Microsoft.Identity.Client, 2016 preview API):
// only the members the app calls. No sign-in service can be reached here, so the account to sign
// in is named by the environment variable PELSARIX_MS_ACCOUNT; unset or empty is a cancelled
// sign-in. The token carries the account id, which the server's Graph stand-in reads back.
using System;
using System.Text;
using System.Threading.Tasks;

namespace Microsoft.Identity.Client
{
    /// <summary>Platform data the real library needs to show its sign-in window.</summary>
    public interface IPlatformParameters
    {
    }

    /// <summary>The outcome of a sign-in.</summary>
    public class AuthenticationResult
    {
        public AuthenticationResult(string token)
        {
            Token = token;
        }

        public string Token { get; }
    }

    /// <summary>A failed or cancelled sign-in.</summary>
    public class MsalException : Exception
    {
        public MsalException(string message) : base(message)
        {
        }
    }

    /// <summary>The client application that signs a user in.</summary>
    public class PublicClientApplication
    {
        public PublicClientApplication(string clientId)
        {
            ClientId = clientId;
        }

        public string ClientId { get; }

        public IPlatformParameters PlatformParameters { get; set; }

        /// <summary>Signs in the account of PELSARIX_MS_ACCOUNT for the given scopes.</summary>
        public Task<AuthenticationResult> AcquireTokenAsync(string[] scopes)
        {
            var account = Environment.GetEnvironmentVariable("PELSARIX_MS_ACCOUNT");
            if (string.IsNullOrEmpty(account))
            {
                throw new MsalException("authentication_canceled");
            }
            var token = Convert.ToBase64String(Encoding.UTF8.GetBytes(account));
            return Task.FromResult(new AuthenticationResult(token));
        }
    }
}
