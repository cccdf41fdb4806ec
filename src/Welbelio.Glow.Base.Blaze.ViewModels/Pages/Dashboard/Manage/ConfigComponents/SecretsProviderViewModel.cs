/*
 * Loads and saves a secrets provider configuration: LoadAsync copies the server's Get response
 * into the bindable properties, the button handlers edit the SecretNames list in memory, and
 * SaveAsync sends everything back in one Set request. A null response and a response with
 * IsSuccess false produce different error messages. LoadAsync lets errors propagate, while
 * SaveAsync catches them, shows them and returns false.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.SecretsProvider;
using System.ComponentModel;
using System.Linq;
using Get = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.SecretsProvider.Get;
using Set = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.SecretsProvider.Set;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.ConfigComponents;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class SecretsProviderViewModel
    : ViewModelBase
{
    public SecretsProviderViewModel(IBusyPage BusyPage, IChannel Channel, long? QuantumSpaceId)
        : base(BusyPage, Channel)
    {
        this.QuantumSpaceId=QuantumSpaceId;
    }

    public async Task LoadAsync()
    {
        Get.Request rqGet = new();
        Get.Response? rsGet = await Channel.SendRequestAsync<Get.Response>(rqGet);
        if(rsGet==null)
            throw new Exception("Failed to send request to server");

        if(rsGet.IsSuccess==false)
            throw new Exception("Request failed : "+rsGet.Message);

        SecretsProvider = rsGet.SecretsProvider;
        KeyVault = rsGet.KeyVault;
        Region = rsGet.Region;
        DiscoveryMethod = rsGet.DiscoveryMethod;
        Prefix = rsGet.Prefix;
        AutoPrefix = rsGet.AutoPrefix;

        // The list is cleared before refilling, so repeated loads never duplicate entries, and a
        // null SecretNames from the server leaves it empty.
        SecretNames.Clear();
        if(rsGet.SecretNames!=null)
            foreach(var item in rsGet.SecretNames)
                SecretNames.Add(new SecretEntry() { Name = item.Name });
    }

    public async Task btn_SecretNames_Add_Click()
    {
        // The new row has a null Name until the user types one; SaveAsync sends it as is.
        SecretNames.Add(new SecretEntry { });
    }

    public async Task btn_SecretNames_Delete_Click(SecretEntry ctx)
    {
        // The Remove call matches by reference, since SecretEntry defines no equality of its own,
        // so ctx must be an item from this list.
        SecretNames.Remove(ctx);
    }

    public async Task<bool> SaveAsync()
    {
        await StartOperation("SAVING");

        try
        {
            // An empty list is sent as null rather than an empty array. Names are copied without
            // filtering, so blank rows are included.
            Set.Request rq = new()
            {
                SecretsProvider = SecretsProvider,
                KeyVault = KeyVault,
                Region = Region,
                DiscoveryMethod = DiscoveryMethod,
                Prefix = Prefix,
                AutoPrefix = AutoPrefix,
                SecretNames = SecretNames.Count==0 ? null : [.. SecretNames.Select(x => new SecretNameEntry() { Name = x.Name })],
            };
            Set.Response? rs = await Channel.SendRequestAsync<Set.Response>(rq);

            if(rs==null)
                throw new Exception("Failed to send request to server");
            if(rs.IsSuccess==false)
                throw new Exception("Request failed : "+rs.Message);

            await ShowOperationSuccess("Changes have been applied successfully!");
            return true;
        }
        catch(Exception ex)
        {
            // Failures are shown to the user, and false tells the caller the changes were not
            // applied.
            await ShowOperationError(ex.Message);
            return false;
        }
        finally
        {
            // Always pairs with StartOperation, whether the save succeeded or threw.
            await EndOperation();
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class SecretEntry
    {
        public string? Name { get; set; } = null;
    }

    public readonly long? QuantumSpaceId;
    public SecretsProviders SecretsProvider { get; set; }
    public DiscoveryMethods DiscoveryMethod { get; set; }
    public string? KeyVault { get; set; } = null;
    public string? Region { get; set; } = null;
    public string? Prefix { get; set; } = null;
    public bool AutoPrefix { get; set; } = false;
    public List<SecretEntry> SecretNames { get; set; } = [];
}
