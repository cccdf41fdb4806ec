// Stand-in for the Certes package (ACME client), which NuGet does not serve here. Only the members
// the tree calls: the order, its authorizations and http-01 challenges. Orders are kept locally; a
// challenge is validated by fetching http://<domain>/.well-known/acme-challenge/<token> and comparing
// it with the key authorization, as the authority would; the certificate generated for a valid order
// is SELF-SIGNED for the ordered domains, NOT a publicly trusted one.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Certes.Acme.Resource;

namespace Certes.Acme
{
    public interface IAccountContext
    {
    }

    internal sealed class AccountContext : IAccountContext
    {
        public AccountContext(string email, IKey accountKey)
        {
            Email = email;
            AccountKey = accountKey;
        }

        public string Email { get; }
        public IKey AccountKey { get; }
    }

    public interface IOrderContext
    {
        Task<IEnumerable<IAuthorizationContext>> Authorizations();
        Task<CertificateChain> Generate(CsrInfo csr, IKey key, string? preferredChain = null);
    }

    internal sealed class OrderContext : IOrderContext
    {
        private readonly List<AuthorizationContext> authorizations;
        private readonly List<string> domains;

        public OrderContext(AccountContext account, List<string> domains)
        {
            this.domains = domains;
            authorizations = domains.Select(d => new AuthorizationContext(account, d)).ToList();
        }

        public Task<IEnumerable<IAuthorizationContext>> Authorizations()
            => Task.FromResult<IEnumerable<IAuthorizationContext>>(authorizations);

        public Task<CertificateChain> Generate(CsrInfo csr, IKey key, string? preferredChain = null)
        {
            if (authorizations.Any(a => a.Status != AuthorizationStatus.Valid))
                throw new InvalidOperationException("The order is not ready: not every authorization is valid.");

            var subject = new X500DistinguishedName("CN=" + (csr?.CommonName ?? domains[0]));
            var san = new SubjectAlternativeNameBuilder();
            foreach (var d in domains)
                san.AddDnsName(d);
            CertificateRequest request = key.Native switch
            {
                ECDsa ec => new CertificateRequest(subject, ec, HashAlgorithmName.SHA256),
                RSA rsa => new CertificateRequest(subject, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1),
                _ => throw new NotSupportedException("Unsupported key"),
            };
            request.CertificateExtensions.Add(san.Build());
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            // Self-signed, 90 days like an ACME certificate.
            // The chain holds the certificate alone, as an authority hands it back; PfxBuilder joins
            // it to the key.
            using var cert = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddMinutes(-5), DateTimeOffset.UtcNow.AddDays(90));
            return Task.FromResult(new CertificateChain(X509CertificateLoader.LoadCertificate(cert.RawData)));
        }
    }

    public interface IAuthorizationContext
    {
        Task<Authorization> Resource();
        Task<IChallengeContext> Http();
    }

    internal sealed class AuthorizationContext : IAuthorizationContext
    {
        private readonly AccountContext account;
        private ChallengeContext? http;

        public AuthorizationContext(AccountContext account, string domain)
        {
            this.account = account;
            Domain = domain;
        }

        public string Domain { get; }
        public AuthorizationStatus Status { get; set; } = AuthorizationStatus.Pending;

        public Task<Authorization> Resource()
            => Task.FromResult(new Authorization
            {
                Identifier = new Identifier { Type = "dns", Value = Domain },
                Status = Status,
            });

        public Task<IChallengeContext> Http()
        {
            http ??= new ChallengeContext(this, account);
            return Task.FromResult<IChallengeContext>(http);
        }
    }

    public interface IChallengeContext
    {
        string Token { get; }
        string KeyAuthz { get; }
        Task<Challenge> Validate();
    }

    internal sealed class ChallengeContext : IChallengeContext
    {
        private static readonly HttpClient http = new() { Timeout = TimeSpan.FromSeconds(15) };
        private readonly AuthorizationContext authorization;

        public ChallengeContext(AuthorizationContext authorization, AccountContext account)
        {
            this.authorization = authorization;
            Token = Base64Url(RandomNumberGenerator.GetBytes(32));
            // token "." thumbprint of the account key, as in RFC 8555 section 8.1.
            var spki = account.AccountKey.Native switch
            {
                ECDsa ec => ec.ExportSubjectPublicKeyInfo(),
                RSA rsa => rsa.ExportSubjectPublicKeyInfo(),
                _ => Array.Empty<byte>(),
            };
            KeyAuthz = Token + "." + Base64Url(SHA256.HashData(spki));
        }

        public string Token { get; }
        public string KeyAuthz { get; }

        /// <summary>
        /// Fetches the token over http from the domain and compares it with KeyAuthz; the
        /// authorization becomes Valid on a match, else Invalid.
        /// </summary>
        public async Task<Challenge> Validate()
        {
            var url = $"http://{authorization.Domain}/.well-known/acme-challenge/{Token}";
            string? error = null;
            try
            {
                var body = (await http.GetStringAsync(url)).Trim();
                if (body == KeyAuthz)
                    authorization.Status = AuthorizationStatus.Valid;
                else
                {
                    authorization.Status = AuthorizationStatus.Invalid;
                    error = "Key authorization mismatch at " + url;
                }
            }
            catch (Exception ex)
            {
                authorization.Status = AuthorizationStatus.Invalid;
                error = ex.Message;
            }
            return new Challenge { Type = "http-01", Token = Token, Url = url, Status = authorization.Status == AuthorizationStatus.Valid ? ChallengeStatus.Valid : ChallengeStatus.Invalid, Error = error };
        }

        private static string Base64Url(byte[] data)
            => Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }
}

namespace Certes.Acme.Resource
{
    public enum AuthorizationStatus
    {
        Pending,
        Valid,
        Invalid,
        Revoked,
        Deactivated,
        Expired,
    }

    public enum ChallengeStatus
    {
        Pending,
        Processing,
        Valid,
        Invalid,
    }

    public class Identifier
    {
        public string? Type { get; set; }
        public string Value { get; set; } = "";
    }

    public class Authorization
    {
        public Identifier Identifier { get; set; } = new();
        public AuthorizationStatus? Status { get; set; }
    }

    public class Challenge
    {
        public string? Type { get; set; }
        public string? Url { get; set; }
        public string? Token { get; set; }
        public ChallengeStatus? Status { get; set; }
        public string? Error { get; set; }
    }
}

namespace Certes.Pkcs
{
    public class PfxBuilder
    {
        private readonly X509Certificate2 certificate;
        private readonly IKey key;

        internal PfxBuilder(X509Certificate2 certificate, IKey key)
        {
            this.certificate = certificate;
            this.key = key;
        }

        /// <summary>Exports the certificate with its private key as PFX bytes.</summary>
        public byte[] Build(string friendlyName, string? password)
        {
            using var withKey = key.Native switch
            {
                ECDsa ec => certificate.CopyWithPrivateKey(ec),
                RSA rsa => certificate.CopyWithPrivateKey(rsa),
                _ => throw new NotSupportedException("Unsupported key"),
            };
            if (OperatingSystem.IsWindows())
                withKey.FriendlyName = friendlyName;
            return withKey.Export(X509ContentType.Pfx, password);
        }
    }
}
