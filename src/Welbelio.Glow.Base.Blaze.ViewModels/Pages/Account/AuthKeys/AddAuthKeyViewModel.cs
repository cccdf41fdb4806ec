/*
 * Validates a key name and public key, sends them with an untouched comment as an add-key system
 * request over the channel, and turns a missing or unsuccessful response into an exception. A
 * successful call returns nothing.
 */
using System;
using System.Threading.Tasks;
using ComponentModel = System.ComponentModel;
using Lighthouse = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account.AuthKeys;

/// <summary>
/// Kept out of editor completion lists; both constructor arguments go straight to ViewModelBase.
/// </summary>
[ComponentModel::EditorBrowsable(ComponentModel::EditorBrowsableState.Never)]
public sealed class AddAuthKeyViewModel(IBusyPage BusyPage, IChannel Channel) : ViewModelBase(BusyPage, Channel)
        {
                public async Task AddKey(string keyName, string key, string comment)
                {
                        keyName = keyName?.TrimOrNull();
                        key = key?.TrimOrNull();

                        // The checks run after trimming, so whitespace-only input is rejected as
                        // well as null, while comment is neither trimmed nor checked.
                        if (string.IsNullOrWhiteSpace(keyName)) throw new Exception("Invalid Key name");
                        if (string.IsNullOrWhiteSpace(key)) throw new Exception("Invalid Key");
                        Lighthouse::UserManagement.AuthKey.Add.Request request = new()
                        {
                                KeyName = keyName,
                                PublicKey = key,
                                Comment = comment,
                        };

                        Lighthouse::UserManagement.AuthKey.Add.Response response =
                                await this.Channel.SendSystemRequestAsync<Lighthouse::UserManagement.AuthKey.Add.Response>(request);

                        // For a null response the null-conditional chain adds nothing, so the text
                        // is just the prefix and a trailing newline.
                        if (response is null || response.IsSuccess is false) 
                                throw new Exception("Could not add key" + Environment.NewLine + response?.Message?.WrapWithParenthesis());
                }
        }
