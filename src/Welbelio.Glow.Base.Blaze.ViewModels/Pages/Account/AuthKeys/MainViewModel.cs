/*
 * Lists the account's authentication keys and deletes one on request. UpdateKeys asks the channel
 * for account info and rebuilds AuthKeys from the reply. It throws if the reply is missing or
 * unsuccessful. The delete handler wraps its work in StartOperation and EndOperation, asks the
 * user to confirm, sends a delete request naming the key, and then reloads the list.
 */
using AccountInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Account.Info;
using AuthKeyDelete = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.AuthKey.Delete;
using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Account.AuthKeys
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class MainViewModel : ViewModelBase
	{
		public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel) { }

		#region Data Models
		[EditorBrowsable(EditorBrowsableState.Never)]
		public sealed class AuthKeyMV
		{
			public string KeyName { get; set; }
			public string PublicKey { get; set; }
			public string Fingerprint { get; set; }
			public string Comment { get; set; }
		}
		/// <summary>
		/// UpdateKeys clears and refills this list in place rather than replacing it.
		/// </summary>
		public List<AuthKeyMV> AuthKeys { get; set; } = new List<AuthKeyMV>();
		#endregion

		public async Task UpdateKeys()
		{
			var request = new AccountInfo.Request(); // no params
			var response = await Channel.SendSystemRequestAsync<AccountInfo.Response>(request);

			// A null reply is treated like an unsuccessful one, and the server message, if
			// present, is appended.
			if (response is null || !response.IsSuccess)
				throw new Exception("Could not get user account info" + Environment.NewLine + response?.Message?.WrapWithParenthesis());

			// empty the data source
			AuthKeys.Clear();

			// add the remote keys
			if (response.AuthKeys is not null)
				foreach (var key in response.AuthKeys)
					AuthKeys.Add(new AuthKeyMV()
					{
						KeyName = key.KeyName,
						PublicKey = key.PublicKey,
						Fingerprint = key.Fingerprint,
						Comment = key.Comment
					});
		}

		public async Task btn_Delete_AuthKey_Click(AuthKeyMV key)
		{
			await StartOperation("ACCOUNT", "");
			try
			{
				if (key is null)
				{
					await ShowOperationError("No key selected!");
					return;
				}

				var message = $"Are you sure you want to delete key '{key.KeyName}'?{Environment.NewLine}(Fingerprint : {key.Fingerprint})";
				// Returns without deleting unless the user picks "Delete!".
				if (!await ShowOperationOkCancel(message, OperationIcons.Question, "Cancel", "Delete!", true)) return;

				BusyOperationIcon = OperationIcons.Loading;
				var request = new AuthKeyDelete.Request()
				{
					KeyName = key.KeyName,
					PublicKey = key.PublicKey
				};

				var response = await Channel.SendSystemRequestAsync<AuthKeyDelete.Response>(request);
				if (response is null || !response.IsSuccess)
				{
					await ShowOperationError("Could not delete key" + Environment.NewLine + response?.Message?.WrapWithParenthesis());
					return;
				}
				else
				{
					// update the list of keys
					await UpdateKeys();
					// UpdateKeys runs before success is shown, so if it throws, the catch block
					// reports its message instead.
					await ShowOperationSuccess("Key deleted successfully!");
				}
			}
			catch (Exception ex)
			{
				DebugEx.Assert(ex, "Unhandled exception");
				await ShowOperationError(ex.Message);
			}
			finally
			{
				// Runs on every path, including the early returns above.
				await EndOperation();
			}
		}
	}
}
