/*
 * Loads the service auth keys over the channel into a list and deletes a chosen key after the user
 * confirms. UpdateKeys asks the channel for the key list and copies each returned entry into an
 * AuthKeyMV. The delete handler sends the key's Id, then calls UpdateKeys so the list matches the
 * server before it reports success. The handler runs its work between StartOperation and
 * EndOperation from the base class, with user prompts shown in between.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Welbelio;
using DeleteAuthKey = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.Delete;
using ListAuthKeys = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.ServiceAuthKey.List;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.ServiceAuthKeys;

/// <summary>
/// Represents a view model for managing service authentication keys, providing functionality to update, display, and
/// delete authentication keys.
/// </summary>
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class MainViewModel : ViewModelBase
{
    #region AuthKeyMV
    /// <summary>
    /// Represents the authentication key context for a service, including identifier, key name, comment, service name,
    /// and key value.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class AuthKeyMV
    {
        public long Id { get; set; }
        public string? KeyName { get; set; }
        public string? Comment { get; set; }
        public string? ServiceName { get; set; }
        public string? Key { get; set; }

        /// <summary>
        /// Builds three indented lines (Comment, Service and Key), each ending in a newline;
        /// KeyName and Id are left out.
        /// </summary>
        public string UIText =>
            $"   Comment : {Comment}{Environment.NewLine}   Service : {ServiceName}{Environment.NewLine}   Key : {Key}{Environment.NewLine}";
    }
    #endregion

    #region PROPERTIES
    /// <summary>
    /// UpdateKeys clears and refills this list rather than assigning a new one, so the same list
    /// object is kept across refreshes.
    /// </summary>
    public List<AuthKeyMV> AuthKeys { get; set; } = [];
    #endregion

    #region CONSTRUCTORS
    /// <summary>
    /// Init</summary>
    public MainViewModel( IBusyPage BusyPage, IChannel Channel ) : base( BusyPage, Channel ) { }
    #endregion

    #region OPERATIONS
    public async Task UpdateKeys()
    {
        var request         = new ListAuthKeys.Request();
        var listAuthKeysRes = await Channel.SendRequestAsync<ListAuthKeys.Response>( request );

        // A null response also fails this pattern, so both a missing reply and IsSuccess false
        // throw before the list is touched.
        if( listAuthKeysRes is not { IsSuccess: true } )
        {
            throw new Exception
            (
                $"Could not get user account info{Environment.NewLine}{listAuthKeysRes?.Message?.WrapWithParenthesis()}"
            );
        }

        // The list is cleared only after a successful reply, so a failed request leaves the
        // previous keys in place, while a success with null AuthKeys leaves the list empty.
        AuthKeys.Clear();

        if( listAuthKeysRes.AuthKeys is not null )
        {
            foreach( var authKey in listAuthKeysRes.AuthKeys )
            {
                AuthKeys.Add( new AuthKeyMV
                    {
                        Id          = authKey.Id,
                        KeyName     = authKey.KeyName,
                        Comment     = authKey.Comment,
                        ServiceName = authKey.ServiceName,
                        Key         = authKey.Key
                    }
                );
            }
        }
    }
    #endregion

    #region COMMAND HANDLERS
    public async Task btn_Delete_AuthKey_Click( AuthKeyMV? key )
    {
        await StartOperation( "SERVICE AUTH KEYS", "" );

        // The outer finally runs EndOperation on every path, including the early returns for a
        // null key or a cancelled prompt.
        try
        {
            try
            {
                if( key is null )
                {
                    await ShowOperationError( "No key selected!" );
                    return;
                }

                var delConfirmed
                    = await ShowOperationOkCancel( $"Are you sure you want to delete key '{key.KeyName}' for service '{key.ServiceName}'?", OperationIcons.Question, "Cancel", "Delete!", true );

                if( !delConfirmed )
                {
                    return;
                }

                BusyOperationIcon = OperationIcons.Loading;

                var          request = new DeleteAuthKey.Request { KeyId = key.Id };
                DeleteAuthKey.Response? response;
                var          reqTask = Channel.SendRequestAsync<DeleteAuthKey.Response>( request );
                response = await reqTask;

                if( response is null or { IsSuccess: false } )
                {
                    await ShowOperationError( $"Could not delete key{Environment.NewLine}{response?.Message?.WrapWithParenthesis()}" );
                }
                else
                {
                    // If this refresh throws, the exception is caught below and the success
                    // message is not shown, even though the delete already succeeded.
                    await UpdateKeys();
                    await ShowOperationSuccess( "Key deleted successfully!" );
                }
            } catch( Exception ex )
            {
                DebugEx.Assert( ex, "Unhandled exception" );
            }
        } finally
        {
            await EndOperation();
        }
    }
    #endregion
}
