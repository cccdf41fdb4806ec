/*
 * Answers a certificate list request by reading every certificate row from the master database,
 * ordered by Id, and building the CertificateInfo records inside the query, so only the listed
 * columns are fetched. A successful query goes back as an OK response holding the whole list. A
 * failed query goes back as a Fail response carrying the exception message and
 * ResponseCode.InternalError.
 */
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Certificates.List;
using Welbelio.VFSharp;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    partial class mainChannel
    {
        /// <summary>
        /// actionUri and valueMap are never read, so no request payload can filter or page the
        /// list. Every call returns all certificates.
        /// </summary>
        private async Task HandleRequest_Certificates(string actionUri, ValueMap valueMap)
        {
            var result = (await Registry.DB_Master.ExecuteQueryAsync(async db =>
            {
                // The projection is translated into the query itself. LE_Email is filled only for
                // rows whose IsLetsEncrypt is true; for all other certificates it is null.
                var certificates = await
                    db.Certificates.OrderBy(k => k.Id)
                        .Select(cert => new CertificateInfo()
                        {
                            Id = cert.Id,
                            Name = cert.Name,
                            CertificateType = cert.CertificateType,
                            LastUpdate = cert.LastUpdate,
                            Fingerprint = cert.Fingerprint,
                            LE_Email = cert.IsLetsEncrypt ? cert.LetsEncrypt_RegisteredEmail : null,
                            DeploymentVersion = cert.DeploymentVersion,
                            Comment = cert.Comment,
                            Domains = cert.Domains,
                            AddedBy = cert.AddedBy,
                            ModifiedBy = cert.ModifiedBy,
                            Description = cert.Description,
                            SerialNumber = cert.SerialNumber,
                            NotBefore = cert.NotBefore,
                            NotAfter = cert.NotAfter,
                            IssuerName = cert.IssuerName,
                            SubjectName = cert.SubjectName,
                            SignatureAlgorithm = cert.SignatureAlgorithm
                        }).ToListAsync();
                return certificates;
            }));

            // When TryGetValue yields no list, the query failed, and the Fail branch below reads
            // result.Exception for its message. Certs is copied into the response array with a
            // spread.
            if (result.TryGetValue(out var certs))
            {
                await SendResponse(new Response_CertificateList_OK()
                {
                    Certificates = [.. certs]
                });
                return;
            }

            // Only the exception Message is sent to the client; the stack trace and inner
            // exceptions are not included in this response.
            await SendResponse(new Response_CertificateList_Fail() { Exception = result.Exception.Message, ReasonCode = ResponseCode.InternalError });
            return;
        }
    }
}
