/*
 * SignChallenge input: one required challenge string whose length must lie between 32 and 1024.
 */
using System.ComponentModel.DataAnnotations;

namespace Welbelio.Services.Glow.BlazeServices.v1.API.Modules.LighthouseAuth.v1.Dtos.SignChallenge
{
    public class Request
    {
        [Required] [MinLength(32)] [MaxLength(1024)] public string Challenge { get; set; }
    }
}
