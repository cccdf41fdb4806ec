/*
 * Validates the inputs for a new service auth key, sends an add request over the channel and, if
 * the response succeeds, shows a confirmation and returns the new key's id and value.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Welbelio.SPChannel;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Add;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.ServiceAuthKeys;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AddAuthKeyViewModel(IBusyPage BusyPage, IChannel Channel) : ViewModelBase(BusyPage, Channel)
{
    public async Task<(long Id, string Key)> AddKey(string? keyName, string? comment, string? serviceName)
    {
        keyName = keyName?.TrimOrNull();
        comment = comment?.TrimOrNull();
        serviceName = serviceName?.TrimOrNull();


        // These checks run on the values after TrimOrNull, so a name of only spaces fails here;
        // the comment is never checked and may stay null.
        if (string.IsNullOrWhiteSpace(keyName))
            throw new Exception("Invalid Key name");

        if (string.IsNullOrWhiteSpace(serviceName))
            throw new Exception("Invalid service name");

        // A 512-character service name passes, while 513 characters throws.
        if (serviceName.Length > 512)
            throw new Exception("Service name too long (max:512)");
        var listRequest = new Request()
        {
            KeyName = keyName,
            Comment = comment,
            ServiceName = serviceName
        };
        var r_Response = await Channel.SendRequestAsync<Response>(listRequest);
        // A null response and one with IsSuccess false both throw, so the caller gets no tuple;
        // the response's Message is added when present.
        if(r_Response is null || !r_Response.IsSuccess)
            throw new Exception($"Could not add key{Environment.NewLine}{r_Response?.Message?.WrapWithParenthesis()}");

        // The confirmation is awaited, so the tuple is returned only after it finishes.
        await ShowOperationSuccess($"Auth key created successfully!{Environment.NewLine}Key : {r_Response.Key}");
        return (r_Response.KeyId, r_Response.Key);
    }
}
