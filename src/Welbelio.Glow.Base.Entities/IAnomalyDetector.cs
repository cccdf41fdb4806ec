/*
 * Contract for anomaly detectors that exposes a settable float threshold and sensitivity.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Caching.Memory;

namespace Welbelio.Glow.Base.Entities;

[EditorBrowsable(EditorBrowsableState.Never)]
public interface IAnomalyDetector
{
    float Threshold { get; set; }
    float Sensitivity { get; set; }
}
