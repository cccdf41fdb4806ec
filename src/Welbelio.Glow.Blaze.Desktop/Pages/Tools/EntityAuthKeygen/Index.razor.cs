/*
 * A Blazor page, built in code with no markup file, that produces authentication key strings for
 * Kaleidoscope and three entity kinds: Lighthouse, Firefly and Prism. It opens on a dashboard of
 * three buttons. Generating fresh keys, regenerating entity keys from a pasted Kaleidoscope key,
 * or importing an encrypted key file each fill the four txt_ properties and switch ContentSelector
 * to the final page. The final page shows those keys with select and copy actions and an export
 * button. Every long-running handler runs between StartOperation and EndOperation from the base
 * page and collects input by placing a temporary custom control inside an OK/Cancel prompt.
 */
using System.Collections.Frozen;
using System.Collections.Immutable;
using Microsoft.AspNetCore.Components;
using Welbelio.Glow.Base.GUI.Layouts;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Welbelio.Cryptography;
using Welbelio.Cryptography.Asymmetric;
using Welbelio.Glow.API.Internal.Kaleidoscope;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Shared;
using Welbelio.Glow.Blaze.Components;
using MudBlazor;
using Welbelio.Glow.Base.GUI.Components.Toolbar;

namespace Welbelio.Glow.Blaze.Pages.Tools.EntityAuthKeygen;

/// <summary>
/// Uses NoLayout, so the page renders without the usual layout around it; BuildURI must stay in
/// step with this route.
/// </summary>
[Route("/Tools/EntityAuthKeygen")]
[Layout(typeof(NoLayout))]
public class Index : PageBase
{
    [Inject] private ILogger<Index> logger { get; set; }

    /// <summary>
    /// Picks which branch BuildRenderTree renders. It starts at StartPage and becomes FinalPage
    /// only at the end of a handler that filled the key fields without error; nothing shown here
    /// sets it back.
    /// </summary>
    private ContentPages ContentSelector = ContentPages.StartPage;
    public enum ContentPages
    {
        StartPage,
        FinalPage
    }

    /// <summary>
    /// Inner SVG markup, passed as the MudIcon parameter of the page title.
    /// </summary>
    private const string PageIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M21,10h-8.35C11.83,7.67,9.61,6,7,6c-3.31,0-6,2.69-6,6s2.69,6,6,6c2.61,0,4.83-1.67,5.65-4H13l2,2l2-2l2,2l4-4.04L21,10z M7,15c-1.65,0-3-1.35-3-3c0-1.65,1.35-3,3-3s3,1.35,3,3C10,13.65,8.65,15,7,15z\"/></g>";
    /// <summary>
    /// Inner SVG markup used as the StartIcon of every Copy button in BuildKeyRow.
    /// </summary>
    private const string CopyIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 1H4c-1.1 0-2 .9-2 2v14h2V3h12V1zm3 4H8c-1.1 0-2 .9-2 2v14c0 1.1.9 2 2 2h11c1.1 0 2-.9 2-2V7c0-1.1-.9-2-2-2zm0 16H8V7h11v14z\"/>";
    private const string DashboardButtonStyle = "margin: 20px; width: 250px; height:250px; font-weight:normal;";
    /// <summary>
    /// Static help text rendered raw with AddMarkupContent below the key rows on the final page; it
    /// holds no user data.
    /// </summary>
    private const string InformationMarkup =
        "<div style=\"margin-top:30px;\"><h1 style=\"opacity:0.7\">Information about keys</h1>\r\n" +
        "<br>\r\n" +
        "<p><h2 style=\"opacity:0.7\">Important!</h2>\r\n" +
        "<span>- The key generator does not store any keys! It's your responsibility to not lose them!</span><br>\r\n" +
        "<span>- Kaleidoscope key must be the same for all the Kaleidoscope cluster instances.</span><br>\r\n" +
        "<span>- If you change the kaleidoscope key you must use the new entity (prism,lighthouse,firefly,..) keys also (The old keys will be invalid!)</span><br></p>\r\n" +
        "<br>\r\n" +
        "<p><h2 style=\"opacity:0.7\">How to use</h2>\r\n" +
        "<span>Set the keys to the appropriate field in the entities configuration file and restart it.</span><br></p></div>";




    /// <summary>
    /// Static, so other pages can build a link here without an instance; it uses the same two path
    /// segments as the Route attribute.
    /// </summary>
    public static string BuildURI()
    {
        return BlazorHelpers.BuildUri(["Tools", "EntityAuthKeygen"]);
    }




    /// <summary>
    /// Shows a loading operation, pushes the breadcrumb and marks the page initialized.
    /// EndOperation sits in finally, so the busy state is cleared even when a step throws and the
    /// error dialog is shown instead.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await StartOperation(null, "Loading...");

        try
        {
            PushBreadcrumb("Entity AuthKey Generator");

            MarkInitialized();
        }
        catch (Exception err)
        {
            await ShowOperationError(err.Message);
        }
        finally
        {
            await EndOperation();
        }
    }


    /// <summary>
    /// Holds the AuthKey from the last generate or regenerate; the file import handler does not set
    /// it, so after an import it keeps whatever value it had before.
    /// </summary>
    private AuthKey? tag_KaleidocopeKey { get; set; }
    /// <summary>
    /// The four txt_ properties are the exact strings shown, copied and exported on the final page;
    /// they stay null until a handler fills them.
    /// </summary>
    private string txt_KaleidocopeKey { get; set; }
    private string txt_LighthouseKey { get; set; }
    private string txt_FireflyKey { get; set; }
    private string txt_PrismKey { get; set; }


    // ------------------------------------------
    // ----------------- Layout -----------------
    // ------------------------------------------

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers in this method are fixed literals, so the diff engine can match frames
        // between renders; the helper methods open regions so their own numbering can restart at
        // 0.
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "MudIcon", PageIcon);
        builder.AddComponentParameter(2, "Title", "Entity Authentication Keys Generator");
        builder.CloseComponent();

        // Returns right after the dashboard so the final page frames are never built in the same
        // render.
        if (ContentSelector == ContentPages.StartPage)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "style", "display:inline-flex");
            BuildDashboardButton(builder, 5, "/img/EntityAuthKeys/New.png", "Generate New Keys", btn_CreateNew_Click);
            BuildDashboardButton(builder, 6, "/img/EntityAuthKeys/Import.png", "Regenerate Secondary Keys", btn_RegenerateSecondaryFromPrimary_Click);
            BuildDashboardButton(builder, 7, "/img/EntityAuthKeys/ImportFromFile.png", "Import from File", btn_ImportFromFile_Click);
            builder.CloseElement();
            return;
        }

        if (ContentSelector == ContentPages.FinalPage)
        {
            // The Toolbar gets two fragments, CompactContent and ChildContent, and each has an
            // Export button wired to btn_Export_Click; only the compact one carries a title
            // tooltip.
            builder.OpenComponent<Welbelio.Glow.Base.GUI.Components.Toolbar.Toolbar>(10);
            builder.AddComponentParameter(11, "HasPadding", true);
            builder.AddComponentParameter(12, "CompactContent", (RenderFragment)(toolbar =>
            {
                toolbar.OpenComponent<MudButton>(0);
                toolbar.AddComponentParameter(1, "Variant", Variant.Filled);
                toolbar.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Export_Click));
                toolbar.AddComponentParameter(3, "title", "Export Keys");
                toolbar.AddComponentParameter(4, "ChildContent", (RenderFragment)(content =>
                    content.AddMarkupContent(0, "<img src=\"/img/Redo.png\" width=\"24\" height=\"24\"> Export Keys")));
                toolbar.CloseComponent();
            }));
            builder.AddComponentParameter(13, "ChildContent", (RenderFragment)(toolbar =>
            {
                toolbar.OpenComponent<MudButton>(0);
                toolbar.AddComponentParameter(1, "Variant", Variant.Filled);
                toolbar.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Export_Click));
                toolbar.AddComponentParameter(3, "ChildContent", (RenderFragment)(content =>
                    content.AddMarkupContent(0, "<img src=\"/img/Redo.png\" width=\"24\" height=\"24\" style=\"margin-right:6px;\"> Export Keys")));
                toolbar.CloseComponent();
                // The spacer after the button pushes any later toolbar content away from the
                // Export button.
                toolbar.AddMarkupContent(4, " ");
                toolbar.OpenComponent<MudSpacer>(5);
                toolbar.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "style", "padding:8px 20px");
            // Each row gets its own outer sequence (16 to 19) because BuildKeyRow wraps its frames
            // in a region; only the first row overrides the top margin, to 0px.
            BuildKeyRow(builder, 16, "Kaleidoscope", "margin-top: 0px;", txt_KaleidocopeKey, txt_SelectText_Kaleidoscope, btn_CopyKey_Kaleidoscope_Click);
            BuildKeyRow(builder, 17, "Lighthouse", null, txt_LighthouseKey, txt_SelectText_Lighthouse, btn_CopyKey_Lighthouse_Click);
            BuildKeyRow(builder, 18, "Firefly", null, txt_FireflyKey, txt_SelectText_Firefly, btn_CopyKey_Firefly_Click);
            BuildKeyRow(builder, 19, "Prism", null, txt_PrismKey, txt_SelectText_Prism, btn_CopyKey_Prism_Click);
            builder.AddMarkupContent(20, InformationMarkup);
            builder.CloseElement();
        }
    }

    /// <summary>
    /// Wraps the DashboardButton in a region at the given sequence, so the three calls with
    /// sequences 5, 6 and 7 can reuse the inner numbers 0 to 8 without clashing.
    /// </summary>
    private void BuildDashboardButton(RenderTreeBuilder builder, int sequence, string icon, string text, Func<Task> onClick)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DashboardButton>(0);
        builder.AddComponentParameter(1, "Icon", icon);
        builder.AddComponentParameter(2, "Text", text);
        builder.AddComponentParameter(3, "IconSize", 100);
        builder.AddComponentParameter(4, "FontSize", 14);
        builder.AddComponentParameter(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddComponentParameter(6, "Variant", Variant.Filled);
        builder.AddComponentParameter(7, "Style", DashboardButtonStyle);
        builder.AddComponentParameter(8, "Padding", 10);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// entityName does three jobs here: it is the label text, the image path /img/{entityName}.png,
    /// and the input id txtKey_{entityName}. The select helpers look the input up by that id, so
    /// the two must stay in sync. A null style adds no style attribute. The input is readonly and
    /// shows keyValue one way only.
    /// </summary>
    private void BuildKeyRow(RenderTreeBuilder builder, int sequence, string entityName, string style, string keyValue, Func<Task> onSelect, Func<Task> onCopy)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "authkey_container");
        if (style != null)
            builder.AddAttribute(2, "style", style);
        // entityName goes into raw markup as is; every call in this page passes a fixed literal.
        builder.AddMarkupContent(3, "<span class=\"authkey\">" + entityName + "</span> <img class=\"authkey\" src=\"/img/" + entityName + ".png\"> ");
        builder.OpenElement(4, "input");
        builder.AddAttribute(5, "id", "txtKey_" + entityName);
        builder.AddAttribute(6, "readonly");
        builder.AddAttribute(7, "class", "authkey");
        builder.AddAttribute(8, "value", keyValue);
        // A Func<Task> given as an attribute value is treated by Blazor as an event handler, so a
        // mousedown in the box runs the matching txt_SelectText_ method.
        builder.AddAttribute(9, "onmousedown", onSelect);
        builder.CloseElement();
        builder.AddMarkupContent(10, " ");
        builder.OpenComponent<MudButton>(11);
        builder.AddComponentParameter(12, "StartIcon", CopyIcon);
        builder.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onCopy));
        builder.AddComponentParameter(14, "Class", "mx-4");
        builder.AddComponentParameter(15, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Copy")));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }


    // ------------------------------------------
    // ----------------- Events -----------------
    // ------------------------------------------

    #region Events



    /// <summary>
    /// Create New Generates new entity keys
    /// </summary>
    private async Task btn_CreateNew_Click()
    {
        await StartOperation(null, "Generating new keys ...");

        try
        {
            // Captured by the closure below. With Immediate set, TextChanged writes each edit into
            // this local, so it holds the typed text after the prompt closes.
            string keyId = null;

            var keyIdControl = new RenderFragment(builder =>
            {
                builder.OpenComponent<MudTextField<string>>(0);
                builder.AddAttribute(1, "Label", "Key Id");
                builder.AddAttribute(2, "Immediate", true);
                builder.AddAttribute(3, "Text", keyId);
                builder.AddAttribute(4, "TextChanged",
                    EventCallback.Factory.Create<string>(this, _value =>
                    {
                        keyId = _value;
                    }));
                builder.CloseComponent();
            });

            var message =
                "Enter a name for the new AuthKey set." + Environment.NewLine +
                "( Max length 64, Allowed characters are a-z, A-Z, 0-9, _ )" + Environment.NewLine;
            // Disposing the returned value removes the custom control after the prompt. A cancel
            // returns at once, and the finally block still calls EndOperation.
            using (SetupOperationCustomControl(keyIdControl))
            {
                if (! await ShowOperationOkCancel(message, OperationIcons.Question, OKButton: "Generate!", focusOk: true))
                    return;
            }
            // The id is trimmed and cut to 64 characters. When that yields null, a random number
            // from GetRandomNumber(0, 1000000) is used, formatted invariantly (for example
            // "48213").
            keyId = keyId?.TrimOrNull()?.Clamp(64) ?? MathTools.GetRandomNumber(0, 1000000).ToStringInvariant();
            // Validation runs after defaulting, so a random numeric id passes, while an entry such
            // as "my-key" fails on the hyphen and stops the handler before any key is made.
            if (!keyId.IsCharacterSet(Extensions.AlphaNumeric_WithUnderscore))
            {
                await ShowOperationError("Invalid characters detected!");
                return;
            }

            // Slow it down purposed
            await Task.Delay(2000);

            //Kaleidoscope
            ECDSA.GenerateKeyPair(ECDSA.CurveType.NIST_P384, out string Kaleido_PrivKey, out string Kaleido_KeyCompressed);
            // The salt is 15 random characters from GenerateRandomAlphaNumericString with a
            // literal "0" appended, so it is 16 characters long.
            string Kaleido_Salt = Cryptography.Tools.GenerateRandomAlphaNumericString(15, true, true) + "0";
            //Entities
            ECDSA.GenerateKeyPair(ECDSA.CurveType.NIST_P384, out string entityMaster_PrivKey, out string entityMaster_KeyCompressed);

            // The checksum is computed over the same three values, in the same order, that go into
            // the AuthKey. The regenerate handler reads Salt, PrivateKey and EntityPrivateKey back
            // from a deserialized AuthKey and passes them in the argument positions used here for
            // the salt and the two compressed keys.
            var kaleidoscope_auth_key = new AuthKey(Kaleido_Salt, Kaleido_KeyCompressed, entityMaster_KeyCompressed, AuthKey.ComputeCheckSum(Kaleido_Salt, Kaleido_KeyCompressed, entityMaster_KeyCompressed));

            tag_KaleidocopeKey = kaleidoscope_auth_key;
            // The Kaleidoscope text is the AuthKey's string form wrapped with its entity name. The
            // entity keys below come from GenerateEntityKey instead.
            txt_KaleidocopeKey = Base.Kaleidoscope.KeyGen.WrapEntityKey("Kaleidoscope", kaleidoscope_auth_key.ToString());
            // The three entity keys share every input except the entity name string, including the
            // same keyId.
            txt_LighthouseKey = Base.Kaleidoscope.KeyGen.GenerateEntityKey(Kaleido_KeyCompressed, "Lighthouse", keyId, Kaleido_Salt, entityMaster_KeyCompressed);
            txt_FireflyKey = Base.Kaleidoscope.KeyGen.GenerateEntityKey(Kaleido_KeyCompressed, "Firefly", keyId, Kaleido_Salt, entityMaster_KeyCompressed);
            txt_PrismKey = Base.Kaleidoscope.KeyGen.GenerateEntityKey(Kaleido_KeyCompressed, "Prism", keyId, Kaleido_Salt, entityMaster_KeyCompressed);

            // Reached only when every step above succeeded. A failure before this line leaves the
            // page on the dashboard.
            ContentSelector = ContentPages.FinalPage;
        }
        catch (Exception error)
        {
            // Exceptions here go only to DebugEx.Assert and no error dialog is shown; export is
            // the handler that shows ex.Message.
            DebugEx.Assert(error);
        }
        finally
        {
            await EndOperation();
        }
    }

    /// <summary>
    /// Imports the AuthKeys
    /// </summary>
    private async Task btn_ImportFromFile_Click()
    {
        await StartOperation(null, "Importing keys ...");

        try
        {
            // The picker offers .pgkeys files, the extension export writes, and an all-files
            // fallback.
            var _paths = await PlatformServices.OpenFilePickerAsync(new FilePickerOpenOptions()
            {
                Title = "Import AuthKeys...",
                Filters = new List<FilePickerFileFilter>()
                    {
                        new ()
                        {
                            Extensions = new List<string> { "pgkeys" },
                            Name = "AuthKey Files (*.pgkeys)"
                        },
                        new()
                        { Extensions = new List<string> { "*" },
                            Name = "All Files"
                        }
                    }

            });
            // Only the first selected path is used, and a null result from the picker becomes null
            // here.
            string SelectedFile = _paths?.FirstOrDefault();

            if (string.IsNullOrWhiteSpace(SelectedFile))
            {
                await ShowOperationError("File import canceled");
                return;
            }
            // Stops with a clear message when the path no longer exists, instead of letting
            // ReadAllBytesAsync throw into the silent catch.
            if (!File.Exists(SelectedFile))
            {
                await ShowOperationError("Could not find file");
                return;
            }

            // Captured in the same way as keyId in the create handler. InputType.Password masks
            // the entry, and unlike export an empty password is not rejected here.
            string password = null;
            var passwordControl = new RenderFragment(builder =>
            {
                builder.OpenComponent<MudTextField<string>>(0);
                builder.AddAttribute(1, "Label", "Password");
                builder.AddAttribute(2, "Immediate", true);
                builder.AddAttribute(3, "Text", password);
                builder.AddAttribute(4, "TextChanged",
                    EventCallback.Factory.Create<string>(this, _value =>
                    {
                        password = _value;
                    }));
                builder.AddAttribute(5, "InputType", InputType.Password);
                builder.CloseComponent();
            });
            var pass_message = "Enter encrypted keyset password" + Environment.NewLine;
            using (SetupOperationCustomControl(passwordControl))
            {
                if (!await ShowOperationOkCancel(pass_message, OperationIcons.Question, OKButton: "Import!", focusOk: true))
                    return;
            }


            var EncryptedKeys = await File.ReadAllBytesAsync(SelectedFile);
            // The key comes from the password text through the same GetProperKeyFromString call
            // export uses, so a file opens only with the password it was exported with.
            var passwordBin = Welbelio.Cryptography.Symmetric.GetProperKeyFromString(password);
            var DecryptedKeys = Cryptography.Symmetric.DecryptText_AES(EncryptedKeys, passwordBin);
            // A null decryption result skips FromJSON and leaves AuthKeys null, which the next
            // check reports as a wrong password.
            var AuthKeys = DecryptedKeys?.FromJSON<ExportedAuthKeys>();

            if (AuthKeys == null)
            {
                await ShowOperationError("Could not decrypt keys, password is invalid");
                return;
            }

            //Load fields
            txt_KaleidocopeKey = AuthKeys.Kaleidoscope;
            // The fields are filled straight from the file without regenerating anything;
            // tag_KaleidocopeKey is left unchanged.
            txt_FireflyKey = AuthKeys.Firefly;
            txt_LighthouseKey = AuthKeys.Lighthouse;
            txt_PrismKey = AuthKeys.Prism;

            // Switches to the final page only after all four fields are loaded.
            ContentSelector = ContentPages.FinalPage;
        }
        catch (Exception error)
        {
            DebugEx.Assert(error);
        }
        finally
        {
            await EndOperation();
        }

    }

    /// <summary>
    /// Paste Existing Kaleidoscope key based on the keyID that the entities will use to generate their new AuthKeys
    /// </summary>
    private async Task btn_RegenerateSecondaryFromPrimary_Click()
    {
        await StartOperation(null, "Importing keys ...");

        try
        {
            // Both locals are filled by the TextChanged callbacks of the two fields built in one
            // fragment; the second field uses sequences 5 to 9 so its frames do not clash with the
            // first.
            string fromKey = null;
            string keyId = null;

            var textfieldAuthControl = new RenderFragment(builder =>
            {
                builder.OpenComponent<MudTextField<string>>(0);
                builder.AddAttribute(1, "Label", "Kaleidoscope Key");
                builder.AddAttribute(2, "Immediate", true);
                builder.AddAttribute(3, "Text", fromKey);
                builder.AddAttribute(4, "TextChanged",
                    EventCallback.Factory.Create<string>(this, _value =>
                    {
                        fromKey = _value;
                    }));
                builder.CloseComponent();

                builder.OpenComponent<MudTextField<string>>(5);
                builder.AddAttribute(6, "Label", "New Key Id");
                builder.AddAttribute(7, "Immediate", true);
                builder.AddAttribute(8, "Text", keyId);
                builder.AddAttribute(9, "TextChanged",
                     EventCallback.Factory.Create<string>(this, _value =>
                    {
                        keyId = _value;
                    }));
                builder.CloseComponent();
            });

            var pass_message = "Paste you existing Kaleidoscope (Primary) AuthKey" + Environment.NewLine;
            using (SetupOperationCustomControl(textfieldAuthControl))
            {
                if (! await ShowOperationOkCancel(pass_message, OperationIcons.Question, OKButton: "Import", focusOk: true))
                    return;
            }

            // Only emptiness is checked here; whether the text is a valid AuthKey is decided by
            // AuthKey.Deserialize below.
            if (string.IsNullOrWhiteSpace(fromKey))
            {
                await ShowOperationError("Invalid kaleidoscope key!");
                return;
            }
            // Same trim, clamp and random-default rule as the create handler, so a blank New Key
            // Id yields a random numeric id.
            keyId = keyId?.TrimOrNull()?.Clamp(64) ?? MathTools.GetRandomNumber(0, 1000000).ToStringInvariant();
            if (!keyId.IsCharacterSet(Extensions.AlphaNumeric_WithUnderscore))
            {
                await ShowOperationError("Invalid characters detected!");
                return;
            }


            // A null result is reported as a parse failure; an exception from Deserialize goes
            // instead to the silent catch below.
            AuthKey kaleidoscopeKey = AuthKey.Deserialize(fromKey);
            if (kaleidoscopeKey == null)
            {
                await ShowOperationError("Could not parse key");
                return;
            }

            // These three values take the positions used for Kaleido_Salt, Kaleido_KeyCompressed
            // and entityMaster_KeyCompressed in the create handler, so only keyId differs between
            // a fresh set and a regenerated one.
            var salt = kaleidoscopeKey.Salt;
            var priv = kaleidoscopeKey.PrivateKey;
            var entity_priv = kaleidoscopeKey.EntityPrivateKey;

            // Slow it down purposed
            await Task.Delay(2000);

            //Load fields
            tag_KaleidocopeKey = kaleidoscopeKey;
            // The Kaleidoscope text is rebuilt from the parsed key, not taken from the pasted
            // text, so the displayed value is the AuthKey's own string form.
            txt_KaleidocopeKey = Base.Kaleidoscope.KeyGen.WrapEntityKey("Kaleidoscope", kaleidoscopeKey.ToString());
            txt_LighthouseKey = Base.Kaleidoscope.KeyGen.GenerateEntityKey(priv, "Lighthouse", keyId, salt, entity_priv);
            txt_FireflyKey = Base.Kaleidoscope.KeyGen.GenerateEntityKey(priv, "Firefly", keyId, salt, entity_priv);
            txt_PrismKey = Base.Kaleidoscope.KeyGen.GenerateEntityKey(priv, "Prism", keyId, salt, entity_priv);

            ContentSelector = ContentPages.FinalPage;
        }
        catch (Exception error)
        {
            DebugEx.Assert(error);
        }
        finally
        {
            await EndOperation();
        }

    }







    /// <summary>
    /// Each Copy button reads its field when clicked, so it copies whatever the page currently
    /// shows.
    /// </summary>
    private async Task btn_CopyKey_Kaleidoscope_Click() => await copyKeyHelper(txt_KaleidocopeKey);
    private async Task btn_CopyKey_Lighthouse_Click() => await copyKeyHelper(txt_LighthouseKey);
    private async Task btn_CopyKey_Firefly_Click() => await copyKeyHelper(txt_FireflyKey);
    private async Task btn_CopyKey_Prism_Click() => await copyKeyHelper(txt_PrismKey);
    /// <summary>
    /// Calls the page's CopyToClipboard JavaScript function. Any failure, such as a missing
    /// function or a refused clipboard, is caught and shown as an error alert, and the exception is
    /// not rethrown.
    /// </summary>
    private async Task copyKeyHelper(string key)
    {
        try
        {
            await JSRuntime.InvokeVoidAsync("CopyToClipboard", key);
            AlertService.Alert(new() { Type = AlertType.Info, Message = "Entity AuthKey copied to clipboard", AutoClose = true });
        }
        catch
        {
            AlertService.Alert(new() { Type = AlertType.Error, Message = "Failed to copy to clipboard", AutoClose = true });
        }
    }




    /// <summary>
    /// The ids passed here must equal "txtKey_" plus the entity name used in BuildKeyRow, or the
    /// JavaScript call finds no element.
    /// </summary>
    private async Task txt_SelectText_Kaleidoscope() => await txt_SelectText_Helper("txtKey_Kaleidoscope");
    private async Task txt_SelectText_Lighthouse() => await txt_SelectText_Helper("txtKey_Lighthouse");
    private async Task txt_SelectText_Firefly() => await txt_SelectText_Helper("txtKey_Firefly");
    private async Task txt_SelectText_Prism() => await txt_SelectText_Helper("txtKey_Prism");
    /// <summary>
    /// Calls the SelectElementText JavaScript function so one press selects the whole key;
    /// selection is only a convenience, so the catch below lets the page carry on.
    /// </summary>
    private async Task txt_SelectText_Helper(string elementId)
    {
        try
        {
            await JSRuntime.InvokeVoidAsync("SelectElementText", elementId);
        }
        catch
        {
            //INTENTIONAL
        }
    }




    /// <summary>
    /// The steps run in order: ask for a password, reject a blank one, serialize the four fields to
    /// JSON, encrypt, ask for a path, replace any existing file, then write. Encrypting before the
    /// save picker means an encryption failure never asks the user for a path.
    /// </summary>
    private async Task btn_Export_Click()
    {
        await StartOperation(null, "Exporting keys...");

        try
        {

            string password = null;

            var passwordControl = new RenderFragment(builder =>
            {
                builder.OpenComponent<MudTextField<string>>(0);
                builder.AddAttribute(1, "Label", "Password");
                builder.AddAttribute(2, "Immediate", true);
                builder.AddAttribute(3, "Text", password);
                builder.AddAttribute(4, "TextChanged",
                    EventCallback.Factory.Create<string>(this, _value =>
                    {
                        password = _value;
                    }));
                builder.AddAttribute(5, "InputType", InputType.Password);
                builder.CloseComponent();
            });

            var pass_message = "Enter password for encrypting exported keyfile";
            using (SetupOperationCustomControl(passwordControl))
            {
                if (! await ShowOperationOkCancel(pass_message, OperationIcons.Question, OKButton: "Export!", focusOk: true))
                    return;
            }

            // A blank or whitespace password stops export, because the same text is needed later
            // to decrypt the file on import.
            if (string.IsNullOrWhiteSpace(password))
            {
                await ShowOperationError("Invalid password!");
                return;
            }

            // Serializes exactly the four displayed strings; tag_KaleidocopeKey is not part of the
            // file.
            var exported = new ExportedAuthKeys()
            {
                Kaleidoscope = txt_KaleidocopeKey,
                Firefly = txt_FireflyKey,
                Lighthouse = txt_LighthouseKey,
                Prism = txt_PrismKey
            }.ToJSON(false, false, true, false);

            var passwordBin = Welbelio.Cryptography.Symmetric.GetProperKeyFromString(password);
            var encKeys = Cryptography.Symmetric.EncryptText_AES(exported, passwordBin);
            // Both a null result and a zero-length array count as failure, so no empty file is
            // written.
            if (encKeys == null || encKeys.Length == 0)
            {
                await ShowOperationError("Could not encrypt keys!");
                return;
            }

            var _paths = await PlatformServices.SaveFilePickerAsync(new FilePickerSaveOptions()
            {
                Title = "Export certificate...",
                Filters = new List<FilePickerFileFilter>()
                    {
                        new ()
                        {
                            Extensions = new List<string> { "pgkeys" },
                            Name = "AuthKey Files (*.pgkeys)"
                        },
                        new()
                        {
                            Extensions = new List<string> { "*" },
                            Name = "All Files"
                        }
                    },
                DefaultExtension = "pgkeys",
                ShowOverwritePrompt = true
            });
            // SaveFilePickerAsync yields a single path string, and a null or blank result is
            // treated as a cancel.
            string SelectedFile = _paths;

            if (string.IsNullOrWhiteSpace(SelectedFile))
            {
                await ShowOperationError("File export canceled");
                return;
            }
            // An existing file is deleted before writing. If the delete throws, its message is
            // shown and nothing is written.
            if (File.Exists(SelectedFile))
            {
                try
                {
                    File.Delete(SelectedFile);
                }
                catch (Exception ex)
                {
                    await ShowOperationError("Could not overwrite file (" + ex.Message + ")");
                    return;
                }
            }

            await File.WriteAllBytesAsync(SelectedFile, encKeys);

            await ShowOperationSuccess("AuthKeys exported successfully." + Environment.NewLine + "This file is only for backup and cannot be used anywhere else!");
        }
        catch (Exception ex)
        {
            // Unlike the other handlers, export shows the exception message to the user.
            await ShowOperationError(ex.Message);
        }
        finally
        {
            await EndOperation();
        }
    }

    /// <summary>
    /// The JSON shape of the encrypted export file. Import reads this same type back with FromJSON,
    /// so both sides depend on these four properties.
    /// </summary>
    public class ExportedAuthKeys
    {
        public string Kaleidoscope { get; set; }
        public string Firefly { get; set; }
        public string Lighthouse { get; set; }
        public string Prism { get; set; }
    }


    #endregion


}
