/*
 * Edits the secrets-provider settings in a Configs object from the console, writing each answer
 * back into configs.SecretsProvider. The provider is asked first and re-asked until it parses;
 * None ends the edit there. Next come the provider-specific field, Prefix and SecretName, each
 * keeping its old value on a null answer. Finally the SecretNames list is rebuilt entry by entry,
 * with ReadLine history reset before each prompt so current values can be recalled.
 */
using Welbelio.Glow.API.Internal;

namespace Welbelio.Glow.Lighthouse.Configurator.Modes;
internal static class Secrets
{
    public static void Run(Configs configs)
    {
        // Creates the section on first use so the reads of Provider and the other fields below
        // cannot hit null.
        configs.SecretsProvider ??= new SecretsProviderInfo();
        Console.WriteLine();
        var oldvalue = configs.SecretsProvider.Provider;
        SecretsProviders newvalue;
        do
        {
            ReadLine.ClearHistory();
            ReadLine.AddHistory(oldvalue.ToString());

            var value = ReadLine.Read($"Provider (AWS,Azure) (current={oldvalue}) : ", string.Empty);
            // A null answer becomes the empty string, which Enum.TryParse rejects, so the prompt
            // repeats.
            value = value?.Trim('\0').TrimOrNull() ?? string.Empty;

            // Matching ignores case, so "aws" gives AWS; None is accepted too, though the prompt
            // does not list it.
            if (Enum.TryParse(value, true, out newvalue))
                break;
            else
            {
                Console.WriteLine($"Invalid value. Allowed values are : {string.Join(", ", Enum.GetValues<SecretsProviders>())}");
            }
        }
        while (true);

        configs.SecretsProvider.Provider = newvalue;
        if (configs.SecretsProvider.Provider == SecretsProviders.None)
            return;

        // Only the selected provider's field is asked; the other provider's stored value stays as
        // it was.
        if (configs.SecretsProvider.Provider == SecretsProviders.Azure)
        {
            Console.WriteLine();

            var oldValue = configs.SecretsProvider.KeyVault;

            ReadLine.ClearHistory();
            if (oldValue != null)
                ReadLine.AddHistory(oldValue);
            var newValue = ReadLine.Read($"KeyVault (current={oldValue}) : ", string.Empty)?.Trim('\0').TrimOrNull();
            configs.SecretsProvider.KeyVault = newValue == null ? oldValue : Program.FixValue(newValue);
        }

        if (configs.SecretsProvider.Provider == SecretsProviders.AWS)
        {
            Console.WriteLine();

            var oldValue = configs.SecretsProvider.Region;

            ReadLine.ClearHistory();
            if (oldValue != null)
                ReadLine.AddHistory(oldValue);
            var newValue = ReadLine.Read($"Region (current={oldValue}) : ", string.Empty)?.Trim('\0').TrimOrNull();
            configs.SecretsProvider.Region = newValue == null ? oldValue : Program.FixValue(newValue);
        }

        Console.WriteLine();

        var oldvalueprefix = configs.SecretsProvider.Prefix;

        ReadLine.ClearHistory();
        if (oldvalueprefix != null)
            ReadLine.AddHistory(oldvalueprefix);
        var prefix = ReadLine.Read($"Prefix (current={oldvalueprefix}) : ", string.Empty)?.Trim('\0').TrimOrNull();
        configs.SecretsProvider.Prefix = prefix == null ? oldvalueprefix : Program.FixValue(prefix);

        Console.WriteLine();

        var oldvaluesecret = configs.SecretsProvider.SecretName;

        ReadLine.ClearHistory();
        if (oldvaluesecret != null)
            ReadLine.AddHistory(oldvaluesecret);
        var secret = ReadLine.Read($"SecretName (current={oldvaluesecret}) : ", string.Empty)?.Trim('\0').TrimOrNull();
        configs.SecretsProvider.SecretName = secret == null ? oldvaluesecret : Program.FixValue(secret);

        Console.WriteLine();

        var secretnames = configs.SecretsProvider.SecretNames ?? [];

        ReadLine.ClearHistory();
        foreach (var item in secretnames)
        {
            if (item != null)
                ReadLine.AddHistory(item);
        }
        // Old entries survive only as recallable history; the list itself restarts empty and is
        // refilled in entry order.
        secretnames.Clear();

        Console.WriteLine($"Add SecretName (leave blank to finish) :");

        do
        {
            // Entering "a", "b" and then a null answer yields two entries, each passed through
            // Program.FixValue.
            var secretname = ReadLine.Read($" -", string.Empty)?.Trim('\0').TrimOrNull();
            if (secretname == null)
                break;
            else
                secretnames.Add(Program.FixValue(secretname)!);
        }
        while (true);

        configs.SecretsProvider.SecretNames = secretnames;
    }
}
