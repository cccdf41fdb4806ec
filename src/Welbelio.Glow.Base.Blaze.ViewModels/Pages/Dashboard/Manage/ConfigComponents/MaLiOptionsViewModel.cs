/*
 * Holds the anomaly detector settings for one management config page: a threshold and a
 * sensitivity for each of request count, request duration and the 000, 2xx, 4xx and 5xx response
 * status groups. LoadAsync fills the nullable fields from a server Get reply, and SaveAsync sends
 * them back in a Set request. The float UI properties sit on top of those fields for binding. They
 * read a missing threshold as 0.8 and a missing sensitivity as 40, and they write straight through
 * to the nullable field. Both methods use the Channel from the base class, and only SaveAsync
 * reports progress through the base operation calls.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs;
using Welbelio.SPChannel;
using MaLiOptions = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.MaLiOptions;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.ConfigComponents;

/// <summary>
/// MaLi options view model.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MaLiOptionsViewModel : ViewModelBase
{
    /// <summary>
    /// Assigned only in the constructor and readonly afterwards.
    /// </summary>
    public readonly long? QuantumSpaceId;


    #region internal props
    /// <summary>
    /// Nullable copies of the server values, with null meaning the server sent none. SaveAsync
    /// sends these fields, not the UI properties, so a null loaded here and never edited goes back
    /// to the server as null.
    /// </summary>
    public float? MaLi_AnomalyDetector_RequestCount_Threshold { get; set; }
    public float? MaLi_AnomalyDetector_RequestCount_Sensitivity { get; set; }

    public float? MaLi_AnomalyDetector_RequestDuration_Threshold { get; set; }
    public float? MaLi_AnomalyDetector_RequestDuration_Sensitivity { get; set; }

    public float? MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold { get; set; }
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity { get; set; }

    public float? MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold { get; set; }
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity { get; set; }

    public float? MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold { get; set; }
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity { get; set; }

    public float? MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold { get; set; }
    public float? MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity { get; set; }
    #endregion


    #region UI props

    /// <summary>
    /// The getter shows a fallback without storing it, while the setter stores a real value. For
    /// example, if the server sends a null threshold, the UI shows 0.8, but only editing the field
    /// turns the stored value from null into a number.
    /// </summary>
    public float UI_MaLi_AnomalyDetector_RequestCount_Threshold { get => valueOrdefault(MaLi_AnomalyDetector_RequestCount_Threshold); set => MaLi_AnomalyDetector_RequestCount_Threshold = value; }
    /// <summary>
    /// Sensitivity properties use valueOrdefault2, so a null sensitivity shows as 40 rather than
    /// the threshold fallback of 0.8.
    /// </summary>
    public float UI_MaLi_AnomalyDetector_RequestCount_Sensitivity { get => valueOrdefault2(MaLi_AnomalyDetector_RequestCount_Sensitivity); set => MaLi_AnomalyDetector_RequestCount_Sensitivity = value; }

    public float UI_MaLi_AnomalyDetector_RequestDuration_Threshold { get => valueOrdefault(MaLi_AnomalyDetector_RequestDuration_Threshold); set => MaLi_AnomalyDetector_RequestDuration_Threshold = value; }
    public float UI_MaLi_AnomalyDetector_RequestDuration_Sensitivity { get => valueOrdefault2(MaLi_AnomalyDetector_RequestDuration_Sensitivity); set => MaLi_AnomalyDetector_RequestDuration_Sensitivity = value; }

    public float UI_MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold { get => valueOrdefault(MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold); set => MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold = value; }
    public float UI_MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity { get => valueOrdefault2(MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity); set => MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity = value; }

    public float UI_MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold { get => valueOrdefault(MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold); set => MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold = value; }
    public float UI_MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity { get => valueOrdefault2(MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity); set => MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity = value; }

    public float UI_MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold { get => valueOrdefault(MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold); set => MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold = value; }
    public float UI_MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity { get => valueOrdefault2(MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity); set => MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity = value; }

    public float UI_MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold { get => valueOrdefault(MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold); set => MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold = value; }
    public float UI_MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity { get => valueOrdefault2(MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity); set => MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity = value; }
    #endregion

    /// <summary>
    /// Fallback for every threshold UI property. A stored 0 is not null, so it shows as 0 and not
    /// as 0.8.
    /// </summary>
    float valueOrdefault(float? value) => value ?? 0.8f;
    /// <summary>
    /// Fallback for every sensitivity UI property, used only when the stored value is null.
    /// </summary>
    float valueOrdefault2(float? value) => value ?? 40.0f;


    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="BusyPage"></param>
    /// <param name="Channel"></param>
    public MaLiOptionsViewModel(IBusyPage BusyPage, IChannel Channel, long? QuantumSpaceId) : base(BusyPage, Channel)
    {
        this.QuantumSpaceId = QuantumSpaceId;
    }


    /// <summary>
    /// Load
    /// </summary>
    /// <returns></returns>
    public async Task LoadAsync()
    {
        //!> E25K111225A (Create MaLi options 'Get' request)
        var request = new MaLiOptions.Get.Request()
        {
        };
        // The Get request carries no fields, and the reply supplies all twelve values at once.
        var r = await Channel.SendRequestAsync<MaLiOptions.Get.Response>(request);
        //!< E25K111225A (Create MaLi options 'Get' request)

        //!> E25K111225B (Process 'Get' response)
        if (r == null)
            throw new Exception("Failed to send request to server");
        // Both failure checks come before any assignment, so a failed load leaves the current
        // values unchanged. The exception reaches the caller because LoadAsync has no catch,
        // unlike SaveAsync.
        if (!r.IsSuccess)
            throw new Exception("Request failed : " + r.Message);

        // Values are copied as they arrive, nulls included, so the UI properties then fall back to
        // their defaults for any missing entry.
        MaLi_AnomalyDetector_RequestCount_Threshold = r.MaLi_AnomalyDetector_RequestCount_Threshold;
        MaLi_AnomalyDetector_RequestCount_Sensitivity = r.MaLi_AnomalyDetector_RequestCount_Sensitivity;

        MaLi_AnomalyDetector_RequestDuration_Threshold = r.MaLi_AnomalyDetector_RequestDuration_Threshold;
        MaLi_AnomalyDetector_RequestDuration_Sensitivity = r.MaLi_AnomalyDetector_RequestDuration_Sensitivity;

        MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold = r.MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold;
        MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity = r.MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity;

        MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold = r.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold;
        MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity = r.MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity;

        MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold = r.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold;
        MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity = r.MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity;

        MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold = r.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold;
        MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity = r.MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity;
        //!< E25K111225B (Process 'Get' response)
    }


    /// <summary>
    /// Save
    /// </summary>
    /// <returns></returns>
    public async Task<bool> SaveAsync()
    {
        // Called before the try block, so EndOperation in the finally block runs once this has
        // succeeded, on both the success and error paths.
        await StartOperation("SAVING");

        try
        {
            //!> E25K111225C (Create MaLi options 'Set' request)
            var request = new MaLiOptions.Set.Request()
            {
                MaLi_AnomalyDetector_RequestCount_Threshold = MaLi_AnomalyDetector_RequestCount_Threshold,
                MaLi_AnomalyDetector_RequestCount_Sensitivity = MaLi_AnomalyDetector_RequestCount_Sensitivity,

                MaLi_AnomalyDetector_RequestDuration_Threshold = MaLi_AnomalyDetector_RequestDuration_Threshold,
                MaLi_AnomalyDetector_RequestDuration_Sensitivity = MaLi_AnomalyDetector_RequestDuration_Sensitivity,

                MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold = MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold,
                MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity = MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity,

                MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold = MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold,
                MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity = MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity,

                MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold = MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold,
                MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity = MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity,

                MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold = MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold,
                MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity = MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity,
            };

            // Every field is sent in its nullable form, so a value the user never edited stays
            // null instead of taking the fallback shown in the UI.
            var response = await Channel.SendRequestAsync<MaLiOptions.Set.Response>(request);
            //!< E25K111225C (Create MaLi options 'Set' request)

            if (response == null)
                throw new Exception("Failed to send request to server");
            // These throws stay inside the try block, so the catch turns them into an error
            // message and a false result instead of letting them escape.
            if (!response.IsSuccess)
                throw new Exception("Request failed : " + response.Message);

            // The success message is shown only after the server confirms with IsSuccess; true
            // then tells the caller the save went through.
            await ShowOperationSuccess("Changes have been applied successfully!");
            return true;
        }
        catch (Exception exc)
        {
            // Any exception, whether from sending the request or from the checks above, is shown
            // by its message text and ends as false, so callers of SaveAsync never receive an
            // exception from the request itself.
            await ShowOperationError(exc.Message);
            return false;
        }
        finally
        {
            // Runs after either return value has been chosen, so the operation that StartOperation
            // began is always ended before the caller gets the result.
            await EndOperation();
        }
    }
}
