/*
 * Draws a rolling multi-series line chart as SVG: each data point holds an x value and up to six
 * series values. Add and AddRange shift new points onto the end of a fixed-size window, and an
 * AddDataPoint command can feed and link several charts. Refresh reads the container size through
 * JS interop, works out the vertical scale, the axis labels, the cursor read-outs and a polyline
 * string per series, then requests a render. BuildRenderTree only turns this cached state into
 * markup. Data, the x values and the polylines are shared between these paths under lock(this),
 * and Refresh does nothing until OnInitializedAsync has set the initialized flag.
 */
namespace Welbelio.Glow.Blaze.Components;

using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Welbelio.GUI;
using Welbelio.GUI.LineChart;
using MudBlazor.Interop;
using Welbelio.Glow.Base;

public class LineChart : ComponentBase, ILineChart, IDisposable
{

    /// <summary>
    /// Style settings for one series; the chart never changes them and reads them through LineEx on
    /// every render.
    /// </summary>
    public class Line
    {
        public const float WhiteMultiplier = 0.25f;
        public const float RedMultiplier = 0.35f;

        public string Color { get; set; } = "white";
        /// <summary>
        /// Scales this series' share of the fill opacity; BuildRenderTree multiplies it with
        /// globalFillOpacity.
        /// </summary>
        public float FillMultiplier { get; set; } = 1;
        public bool IsVisible { get; set; } = true;
    }
    
    [Inject] ILogger<LineChart> logger { get; set; }
    [Inject] IJSRuntime JSRuntime { get; set; }

    string _YAxisValueLabel0;
    string _YAxisValueLabel25;
    string _YAxisValueLabel50;
    string _YAxisValueLabel75;
    string _YAxisValueLabel100;

    string _XAxisValueLabel0;
    string _XAxisValueLabel25;
    string _XAxisValueLabel50;
    string _XAxisValueLabel75;
    string _XAxisValueLabel100;

    string _XAxisValueLabel2_0;
    string _XAxisValueLabel2_25;
    string _XAxisValueLabel2_50;
    string _XAxisValueLabel2_75;
    string _XAxisValueLabel2_100;
        
    /// <summary>
    /// Series are matched to data by position: the line at index i draws value i of every
    /// sDataPoint.
    /// </summary>
    [Parameter] public List<Line> Lines
    {
        get => _Lines;
        set
        {
            // Passing the same list instance again with equal contents keeps the current LineEx
            // wrappers, so their cached polylines and cursor values stay.
            if (_Lines != null && value is not null && object.ReferenceEquals(_Lines,value) && _Lines.SequenceEqual(value))
                return;

            // A null parameter becomes an empty list, so LinesEx and LineCount never see null from
            // here.
            if (value is null)
                value = new List<Line>();
                        
            _Lines = value;
            // New wrappers start with empty polyline strings, so a newly assigned list draws
            // nothing until the next Refresh fills them.
            LinesEx = value.Select(l => new LineEx(l)).ToList();
        }
    }

     [Parameter] public string Title { get; set; }


    /// <summary>
    /// The total fill opacity is split across the series, e.g. FillOpacity 0.4 with 2 lines gives
    /// 0.2 each, before FillMultiplier is applied.
    /// </summary>
    float globalFillOpacity => FillOpacity / Extensions.ClampFloor(LineCount, 1);


    [Parameter] public int DataPointsCount { get; set; } = 10;
    [Parameter] public int TitleFontsize { get; set; } = 10;

    [Parameter] public bool Smooth { get; set; } = true;
    [Parameter] public float Smoothness { get; set; } = 0.7f;
    [Parameter] public int SmoothQuality { get; set; } = 1;

    [Parameter] public bool Fill { get; set; } = true;
    [Parameter] public float FillOpacity { get; set; } = 0.4f;

    [Parameter] public float MaxValue { get; set; } = 1;
    [Parameter] public float MaxValueFloorLimit { get; set; } = 0.5f;
    [Parameter] public float NormalizedValueScale { get; set; } = 1f;

    [Parameter] public int YAxisValueLabelsWidth { get; set; } = 50;
    [Parameter] public bool AutoComputeYAxisValues { get; set; }
    /// <summary>
    /// A null field means the label slot is off. Passing an empty string turns the slot on but
    /// keeps any earlier text: on a null field it stores "", on a field holding "5" it keeps "5".
    /// Only null turns the slot off again. The same rule holds for every label setter below.
    /// </summary>
    [Parameter] public string YAxisValueLabel0 { get => _YAxisValueLabel0; set => _YAxisValueLabel0 = value != string.Empty ? value : _YAxisValueLabel0 ?? string.Empty; }
    [Parameter] public string YAxisValueLabel25 { get => _YAxisValueLabel25; set => _YAxisValueLabel25 = value != string.Empty ? value : _YAxisValueLabel25 ?? string.Empty; }
    [Parameter] public string YAxisValueLabel50 { get => _YAxisValueLabel50; set => _YAxisValueLabel50 = value != string.Empty ? value : _YAxisValueLabel50 ?? string.Empty; }
    [Parameter] public string YAxisValueLabel75 { get => _YAxisValueLabel75; set => _YAxisValueLabel75 = value != string.Empty ? value : _YAxisValueLabel75 ?? string.Empty; }
    [Parameter] public string YAxisValueLabel100 { get => _YAxisValueLabel100; set => _YAxisValueLabel100 = value != string.Empty ? value : _YAxisValueLabel100 ?? string.Empty; }
    private string __YAxisValueLabelFormatFixed = "{0:0}";
    /// <summary>
    /// Format strings may be written with [[ and ]] in place of braces, so "[[0:0]]" is stored as
    /// "{0:0}" and later used with string.Format.
    /// </summary>
    [Parameter] public string YAxisValueLabelFormat
    {
        get => __YAxisValueLabelFormatFixed;
        set => __YAxisValueLabelFormatFixed = value?.Replace("[[", "{")?.Replace("]]", "}");
    }

    [Parameter] public string YAxisValueLabelFactorUnit { get; set; }

    /// <summary>
    /// Turns a scaled y value into text for the y labels and the cursor read-outs; the
    /// constructor's default formats it and appends YAxisValueLabelFactorUnit.
    /// </summary>
    [Parameter] public Func<float, string> YAxisValueLabelTransformer { get; set; }

    [Parameter] public float YAxisValueLabelFontSize { get; set; } = 12;


    [Parameter] public bool AutoComputeXAxisValues { get; set; } = true;
    [Parameter] public string XAxisValueLabel0 { get => _XAxisValueLabel0; set => _XAxisValueLabel0 = value != string.Empty ? value : _XAxisValueLabel0 ?? string.Empty; }
    [Parameter] public string XAxisValueLabel25 { get => _XAxisValueLabel25; set => _XAxisValueLabel25 = value != string.Empty ? value : _XAxisValueLabel25 ?? string.Empty; }
    [Parameter] public string XAxisValueLabel50 { get => _XAxisValueLabel50; set => _XAxisValueLabel50 = value != string.Empty ? value : _XAxisValueLabel50 ?? string.Empty; }
    [Parameter] public string XAxisValueLabel75 { get => _XAxisValueLabel75; set => _XAxisValueLabel75 = value != string.Empty ? value : _XAxisValueLabel75 ?? string.Empty; }
    [Parameter] public string XAxisValueLabel100 { get => _XAxisValueLabel100; set => _XAxisValueLabel100 = value != string.Empty ? value : _XAxisValueLabel100 ?? string.Empty; }
    private string __XAxisValueLabelFormatFixed = "{0:0}";
    [Parameter] public string XAxisValueLabelFormat
    {
        get => __XAxisValueLabelFormatFixed;
        set => __XAxisValueLabelFormatFixed = value?.Replace("[[", "{")?.Replace("]]", "}");
    }
    [Parameter] public Func<object, string> XAxisValueLabelTransformer { get; set; }

    [Parameter] public float XAxisValueLabelFontSize { get; set; } = 10;

    /// <summary>
    /// A first-row x label slot that is not null reserves MarginXAxisLabels pixels of height in
    /// GraphHeight.
    /// </summary>
    bool hasXAxisLabels => _XAxisValueLabel0 != null || _XAxisValueLabel25 != null || _XAxisValueLabel50 != null || _XAxisValueLabel75 != null || _XAxisValueLabel100 != null;


    [Parameter] public string XAxisValueLabel2_0 { get => _XAxisValueLabel2_0; set => _XAxisValueLabel2_0 = value != string.Empty ? value : _XAxisValueLabel2_0 ?? string.Empty; }
    [Parameter] public string XAxisValueLabel2_25 { get => _XAxisValueLabel2_25; set => _XAxisValueLabel2_25 = value != string.Empty ? value : _XAxisValueLabel2_25 ?? string.Empty; }
    [Parameter] public string XAxisValueLabel2_50 { get => _XAxisValueLabel2_50; set => _XAxisValueLabel2_50 = value != string.Empty ? value : _XAxisValueLabel2_50 ?? string.Empty; }
    [Parameter] public string XAxisValueLabel2_75 { get => _XAxisValueLabel2_75; set => _XAxisValueLabel2_75 = value != string.Empty ? value : _XAxisValueLabel2_75 ?? string.Empty; }
    [Parameter] public string XAxisValueLabel2_100 { get => _XAxisValueLabel2_100; set => _XAxisValueLabel2_100 = value != string.Empty ? value : _XAxisValueLabel2_100 ?? string.Empty; }
    private string __XAxisValueLabel2FormatFixed;
    [Parameter] public string XAxisValueLabel2Format
    {
        get => __XAxisValueLabel2FormatFixed;
        set => __XAxisValueLabel2FormatFixed = value?.Replace("[[", "{")?.Replace("]]", "}");
    }
    [Parameter] public Func<object, string> XAxisValueLabel2Transformer { get; set; }


    /// <summary>
    /// The same reservation applies to the second row of x labels.
    /// </summary>
    bool hasXAxisLabels2 => _XAxisValueLabel2_0 != null || _XAxisValueLabel2_25 != null || _XAxisValueLabel2_50 != null || _XAxisValueLabel2_75 != null || _XAxisValueLabel2_100 != null;


    /// <summary>
    /// Text of the x value under the cursor, set by CursorIndexChanged and Refresh through
    /// CursorPointXTransformer.
    /// </summary>
    public object CursorPointX { get; set; }
    string __CursorPointXFormatFixed;
    [Parameter] public string CursorPointXFormat
    {
        get => __CursorPointXFormatFixed;
        set => __CursorPointXFormatFixed = value?.Replace("[[", "{")?.Replace("]]", "}");
    }
    [Parameter] public Func<object, string> CursorPointXTransformer { get; set; }

    [Parameter] public FactorizerDelegate Factorizer { get; set; }
    /// <summary>
    /// Stays 1 unless Factorizer is set; Refresh then stores its result here, and getYPos and the
    /// cursor values multiply by it.
    /// </summary>
    public float FactorizerMultiplier { get; private set; } = 1;

    [Parameter] public int CursorPointInfo_Top { get; set; } = 10;
    [Parameter] public int CursorPointInfo_Width { get; set; } = 100;
    [Parameter] public bool CursorPointInfo_ShowXValue { get; set; } = true;
    [Parameter] public bool CursorPointInfo_Show { get; set; } = true;

    public int ContainerWidth { get; set; } = 600;
    public int ContainerHeight { get; set; } = 600;
    /// <summary>
    /// Plot width after the y-label column, the cursor info panel and 8 px of padding: 600 −
    /// (50+10) − (100+10) − 8 = 422 with the defaults.
    /// </summary>
    public int GraphWidth => ContainerWidth - (YAxisValueLabelsWidth + MarginTop) - (CursorPointInfo_Show ? CursorPointInfo_Width + MarginTop : 0) - (2 * 4);
    /// <summary>
    /// Plot height after 14 px of padding and 22 px for each x-label row in use: 600 − 14 − 22 − 22
    /// = 542 with both rows.
    /// </summary>
    public int GraphHeight => ContainerHeight - (2 * 7) - (hasXAxisLabels ? MarginXAxisLabels : 0) - (hasXAxisLabels2 ? MarginXAxisLabels : 0);
    /// <summary>
    /// Grid lines and x labels sit at quarter steps of the plot, truncated to whole pixels, e.g.
    /// 422 / 4 → 105.
    /// </summary>
    int XAxisStep => (int)(GraphWidth / 4f);
    int YAxisStep => (int)(GraphHeight / 4f);
    /// <summary>
    /// The random suffix gives each instance its own element id, which Refresh passes to the JS
    /// bounds call to measure this chart's container.
    /// </summary>
    string Id = "lineChartContainer-" + MathTools.GetRandomNumberUInt64().ToString();


    const int MarginLeft = 4;
    const int MarginTop = 10;
    const int MarginBottom = 4;
    const int MarginRight = 4;
    const int MarginXAxisLabels = 22;


    /// <summary>
    /// Rolling window of points, oldest at index 0 and newest at the end; slots not yet filled are
    /// null.
    /// </summary>
    sDataPoint[] Data = new sDataPoint[0];
    List<LineChart.LineEx> LinesEx = new List<LineChart.LineEx>();

    float maxY = 1;
    float invMaxY = 1;
    /// <summary>
    /// X values copied out of Data by Refresh, parallel to it by index, so labels and the cursor
    /// can read them without touching Data.
    /// </summary>
    object[] DataPointsXValues = new object[0];

    int LineCount => LinesEx?.Count ?? 0;


    private List<Line> _Lines { get; set; } = new List<Line>();
    [Parameter] public bool IsMouseOverCanvas { get; set; }

    #region Interaction

    /// <summary>
    /// Index into Data of the point under the cursor; CursorIndexChanged sets it and the cursor
    /// drawing and read-outs use it.
    /// </summary>
    [Parameter] public int CanvasCursorDataIndex { get; set; }
    int CanvasCursorPointLeft;
    [Parameter] public bool AlwaysShowCursor { get; set; } = true;

    [Parameter] public bool IgnoreMouse { get; set; }
    /// <summary>
    /// Maps the mouse position to a data index and moves the cursor of this chart. It then passes
    /// the same index to every other owner of the same AddDataPoint command whose Target is a
    /// LineChart, so linked charts move their cursors together.
    /// </summary>
    void Mouse_Move(MouseEventArgs e)
    {
        if (IgnoreMouse)
            return;

        // The offset is made relative to the left edge of the plot, then taken as a fraction of
        // its width and passed through Saturate.
        double x = e.OffsetX - 0.5;
        x -= MarginLeft + YAxisValueLabelsWidth + MarginTop;
        x /= GraphWidth;
        x = x.Saturate();

        // The index is counted from the right, and CursorIndexChanged turns it back. With 10
        // points and x = 0.3: round(0.7 × 9) = 6, and CursorIndexChanged gives 9 − 6 = 3.
        int idx = (int)Math.Round((1 - x) * (DataPointsCount - 1));
        CursorIndexChanged(idx);

        //siblings
        AddDataPoint?.Owners?.Where(c => c.Target != this).ForEach(c => (c?.Target as LineChart)?.CursorIndexChanged(idx));        
    }

    /// <summary>
    /// Takes an index counted from the newest point, so 0 means the right-most point. Updates the
    /// cursor position and each series' read-out text, then requests a render.
    /// </summary>
    void CursorIndexChanged(int index)
    {
        index = DataPointsCount - 1 - index;

        CanvasCursorDataIndex = index;

        // Distance between adjacent points, e.g. 422 / 9 ≈ 46.9 px for 10 points, so index 3 puts
        // the cursor at 140 px.
        float step = GraphWidth / (DataPointsCount - 1f);

        CanvasCursorPointLeft = (int)(index * step);

        for (int i = 0; i < LineCount; i++)
        {
            var l = LinesEx.TryGetOrDefault(i);
            if (l is not null)
            {
                // Missing points read as 0, and the value is scaled the same way as the y labels
                // before formatting.
                float v = Data.TryGetOrDefault(CanvasCursorDataIndex)?.GetValue(i) ?? 0;
                l.CursorPointValue = YAxisValueLabelTransformer(v * FactorizerMultiplier * NormalizedValueScale);
            }
        }

        // With the default transformer, a null x value gives null and an empty string gives an
        // empty string.
        CursorPointX = CursorPointXTransformer(DataPointsXValues.TryGetOrDefault(CanvasCursorDataIndex));

        StateHasChanged();
    }

    /// <summary>
    /// This flag, together with AlwaysShowCursor, decides in BuildRenderTree whether the cursor is
    /// drawn.
    /// </summary>
    void Mouse_Enter(EventArgs e)
    {
        IsMouseOverCanvas = true;
    }

    void Mouse_Leave(EventArgs e)
    {
        IsMouseOverCanvas = false;
    }

    /// <summary>
    /// Maps a raw value to an SVG y coordinate. It is scaled by FactorizerMultiplier and invMaxY to
    /// a fraction of the top value, passed through Saturate, and flipped because SVG y grows
    /// downward. With GraphHeight 542 and a fraction of 0.25: 0.75 × 542 + 10 = 416.5.
    /// </summary>
    float getYPos(float data)
    {
        return ((1 - (data * FactorizerMultiplier * invMaxY).Saturate() ) * GraphHeight)+MarginTop;
    }

    #endregion Interaction

    /// <summary>
    /// Per-series wrapper that keeps the Line settings and caches what Refresh computes for that
    /// series.
    /// </summary>
    class LineEx
    {
        public readonly LineChart.Line line;
        public LineEx(LineChart.Line line)
        {
            this.line = line;
        }

        public string Color => line.Color;
        public float FillMultiplier => line.FillMultiplier;
        public bool IsVisible => line.IsVisible;

        /// <summary>
        /// Point lists in SVG "x,y x,y " form; the fill version is closed down to the baseline.
        /// </summary>
        internal string SeriesPolyLine = string.Empty;
        internal string SeriesPolyFillLine = string.Empty;

        //Cursor Point Values
        public string CursorPointValue { get; set; }
    }
    /// <summary>
    /// Installs default transformers that read the format fields each time they run, so later
    /// changes to the format parameters take effect without replacing these delegates.
    /// </summary>
    public LineChart()
    {
        YAxisValueLabelTransformer = (x) => string.Format(__YAxisValueLabelFormatFixed, x) + YAxisValueLabelFactorUnit;
        // Null stays null, and a reference equal to string.Empty or an unset format gives an empty
        // label; otherwise the value is formatted.
        XAxisValueLabelTransformer = (x) => x is null ? null : (x == (object)string.Empty || __XAxisValueLabelFormatFixed is null) ? string.Empty : string.Format(__XAxisValueLabelFormatFixed, x);
        XAxisValueLabel2Transformer = (x) => x is null ? null : (x == (object)string.Empty || __XAxisValueLabel2FormatFixed is null) ? string.Empty : string.Format(__XAxisValueLabel2FormatFixed, x);
        // The cursor x text uses the first format that is set, in this order: CursorPointXFormat,
        // XAxisValueLabelFormat, XAxisValueLabel2Format. With none set it is empty.
        CursorPointXTransformer = (x) => x is null ? null : x == (object)string.Empty ? string.Empty : (__CursorPointXFormatFixed ?? __XAxisValueLabelFormatFixed ?? __XAxisValueLabel2FormatFixed) is not null ? string.Format((__CursorPointXFormatFixed ?? __XAxisValueLabelFormatFixed ?? __XAxisValueLabel2FormatFixed), x) : string.Empty;
    }

    /// <summary>
    /// Data is sized to DataPointsCount before the cursor code reads it.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        ensureDataArray();

        await Task.Yield(); //let the GUI initialize and update values to detect container height
        initialized = true;

        // Index 0 puts the cursor on the newest point.
        if (AlwaysShowCursor)
            CursorIndexChanged(0);

        InvokeAsync(Refresh); //don't wait for return          
    }

    bool initialized = false;

    /// <summary>
    /// Replaces the window with DataPointsCount empty slots and blanks every cached polyline and
    /// read-out; the x-value array is reset in place.
    /// </summary>
    public void Clear()
    {
        Data = new sDataPoint[DataPointsCount];

        foreach (var ex in LinesEx)
        {
            ex.SeriesPolyLine = string.Empty;
            ex.SeriesPolyFillLine = string.Empty;
            ex.CursorPointValue = null;
        }

        if (DataPointsXValues != null)
            Array.Clear(DataPointsXValues, 0, DataPointsXValues.Length);

        // Before initialization the JS measurement is not ready, so the refresh is left to
        // OnInitializedAsync.
        if (initialized)
            InvokeAsync(Refresh);
    }

    /// <summary>
    /// Recomputes all cached drawing state from Data and the parameters, then requests a render. It
    /// returns early until OnInitializedAsync has run.
    /// </summary>
    public async Task Refresh()
    {
        if (!initialized)
            return;

        // The JS bounds call is outside the try below, so an exception from it leaves Refresh
        // before StateHasChanged runs.
        var bounds = await JSRuntime.InvokeAsync<BoundingClientRect>("GetBoundingClientRect", Id);

        ContainerWidth = (int)Extensions.ClampFloor(bounds.Width, 2);
        ContainerHeight = (int)Extensions.ClampFloor(bounds.Height, 2);

        try
        {
            lock (this)
            {
                // Pixel distance between adjacent points for the unsmoothed path and the end of
                // the fill polygon.
                var step = GraphWidth / (DataPointsCount - 1f);

                var linesEx = LinesEx;
                var sData = ensureDataArray();
                var dataPointsXValues = ensureDataPointsXValuesArray();

                // Null slots leave their x value as it was.
                for (int i = 0; i < sData.Length; i++)
                {
                    sDataPoint d = sData[i];
                    if (d != null)
                        DataPointsXValues[i] = d.xvalue;
                }

                // A positive MaxValue fixes the top of the scale. Otherwise the largest value in
                // the window is used, e.g. 3.2 gives invMaxY 0.3125.
                if (MaxValue > 0.00001f)
                {
                    maxY = MaxValue;
                    invMaxY = 1 / MaxValue;
                }
                else
                {
                    maxY = sData.Max(d => d?.Max() ?? 0);
                    invMaxY = 1 / Extensions.ClampFloor(maxY, 0.00001f);
                }

                float factorMultiplier = 1;
                var Factorizer = this.Factorizer;
                // The Factorizer gets the current top value and returns a multiplier and a unit
                // text. Both the top value and every plotted value are multiplied, so positions
                // keep their ratio: with a multiplier of 2, maxY 3.2 becomes 6.4, and a value of
                // 3.2 still reaches the top, since 3.2 × 2 / 6.4 = 1.
                if (Factorizer is not null)
                {
                    (FactorizerMultiplier, YAxisValueLabelFactorUnit) = Factorizer(maxY);
                    maxY *= factorMultiplier = FactorizerMultiplier;
                    invMaxY = 1 / Extensions.ClampFloor(maxY, 0.00001f);
                }

                // Only slots that are switched on (not null) are overwritten. Labels sit at
                // quarters of the top value: maxY 8 gives 2, 4, 6 and 8 for the upper four.
                if (AutoComputeYAxisValues)
                {
                    var v = maxY / 4;
                    if (_YAxisValueLabel0 != null)
                        _YAxisValueLabel0 = (v * 0 * NormalizedValueScale).ToString();
                    if (_YAxisValueLabel25 != null) _YAxisValueLabel25 = YAxisValueLabelTransformer(v * 1 * NormalizedValueScale);
                    if (_YAxisValueLabel50 != null) _YAxisValueLabel50 = YAxisValueLabelTransformer(v * 2 * NormalizedValueScale);
                    if (_YAxisValueLabel75 != null) _YAxisValueLabel75 = YAxisValueLabelTransformer(v * 3 * NormalizedValueScale);
                    if (_YAxisValueLabel100 != null) _YAxisValueLabel100 = YAxisValueLabelTransformer(v * 4 * NormalizedValueScale);
                }

                if (AutoComputeXAxisValues)
                {
                    // Sample indices for the five x label positions. The 0.001 keeps the last
                    // index inside the array: with 10 points, iv = 2.499 gives indices 0, 2, 4, 7
                    // and 9, where 2.5 × 4 would give 10.
                    float iv = (DataPointsCount / 4f) - 0.001f;
                    if (_XAxisValueLabel0 != null) _XAxisValueLabel0 = XAxisValueLabelTransformer(DataPointsXValues.TryGetOrDefault((int)(iv * 0)));
                    if (_XAxisValueLabel25 != null) _XAxisValueLabel25 = XAxisValueLabelTransformer(DataPointsXValues.TryGetOrDefault((int)(iv * 1) ));
                    if (_XAxisValueLabel50 != null) _XAxisValueLabel50 = XAxisValueLabelTransformer(DataPointsXValues.TryGetOrDefault((int)(iv * 2) ));
                    if (_XAxisValueLabel75 != null) _XAxisValueLabel75 = XAxisValueLabelTransformer(DataPointsXValues.TryGetOrDefault((int)(iv * 3) ));
                    if (_XAxisValueLabel100 != null) _XAxisValueLabel100 = XAxisValueLabelTransformer(DataPointsXValues.TryGetOrDefault((int)(iv * 4) ));

                    if (_XAxisValueLabel2_0 != null) _XAxisValueLabel2_0 = XAxisValueLabel2Transformer(DataPointsXValues.TryGetOrDefault((int)(iv * 0) ));
                    if (_XAxisValueLabel2_25 != null) _XAxisValueLabel2_25 = XAxisValueLabel2Transformer(DataPointsXValues.TryGetOrDefault((int)(iv * 1) ));
                    if (_XAxisValueLabel2_50 != null) _XAxisValueLabel2_50 = XAxisValueLabel2Transformer(DataPointsXValues.TryGetOrDefault((int)(iv * 2) ));
                    if (_XAxisValueLabel2_75 != null) _XAxisValueLabel2_75 = XAxisValueLabel2Transformer(DataPointsXValues.TryGetOrDefault((int)(iv * 3) ));
                    if (_XAxisValueLabel2_100 != null) _XAxisValueLabel2_100 = XAxisValueLabel2Transformer(DataPointsXValues.TryGetOrDefault((int)(iv * 4) ));
                }

                // One interpolated sample every 1, 2 or 3 pixels, e.g. 422 px at quality 2 gives
                // 211 samples.
                int smoothQuality = SmoothQuality.Clamp(1, 3); //1, 2 or 3
                int interpoatorCount = (int)Math.Ceiling(GraphWidth / (float)smoothQuality);
                // Smoothing is used only with more than three points and more samples than points;
                // otherwise the raw points are joined.
                bool smoothGraph = Smooth && sData.Length > 3 && interpoatorCount > 0 && interpoatorCount > sData.Length;

                float[] yValuesToInterpolate = null;
                float[] yInterpolation = null;
                if (smoothGraph)
                {
                    // The buffers are kept in fields and reused while their sizes match, so each
                    // refresh does not allocate new ones.
                    if (interpolator_yValues == null || interpolator_yValues.Length != DataPointsCount)
                        yValuesToInterpolate = interpolator_yValues = new float[DataPointsCount];
                    else
                        yValuesToInterpolate = interpolator_yValues;

                    if (interpolator_result == null || interpolator_result.Length != interpoatorCount)
                        yInterpolation = interpolator_result = new float[interpoatorCount];
                    else
                        yInterpolation = interpolator_result;

                    if (interpolatorHelperArrays.Length != DataPointsCount)
                        interpolatorHelperArrays = Welbelio.Tools.Interpolation.Float_1D_Uniform.AllocateHelperArrays(DataPointsCount);
                }

                StringBuilder sb = new StringBuilder(512);

                for (int l = 0; l < LineCount; l++)
                {
                    var line = linesEx != null ? linesEx.TryGetOrDefault(l) : null;
                    if (line == null) continue;

                    // The x position where the plot starts, after the label column and margins;
                    // every point is shifted right by it.
                    int xOffset = YAxisValueLabelsWidth + MarginTop + MarginLeft;

                    if (smoothGraph)
                    {
                        // Missing points are fed to the interpolator as 0.
                        for (int d = 0; d < DataPointsCount; d++)
                            yValuesToInterpolate[d] = sData.TryGetOrDefault(d)?.GetValue(l) ?? 0;

                        float[] _mn = yInterpolation;
                        Welbelio.Tools.Interpolation.Float_1D_Uniform.Interpolate1D(yValuesToInterpolate, interpoatorCount, Smoothness, ref interpolatorHelperArrays, ref _mn);

                        sb.Clear();
                        for (int i = 0; i < interpoatorCount; i++)
                        {
                            // Samples are laid out one smoothQuality step apart from the plot's
                            // left edge.
                            int xPos = (i * smoothQuality) + xOffset;
                            float yPos = getYPos(_mn[i]);

                            sb.Append(xPos);
                            sb.Append(',');
                            sb.Append((int)Math.Round(yPos));
                            sb.Append(' ');
                        }
                    }
                    else
                    {
                        sb.Clear();
                        // Unsmoothed path: one vertex per window slot, step pixels apart, rounded
                        // to whole pixels.
                        for (int d = 0; d < sData.Length; d++)
                        {
                            float dataPoint = sData.TryGetOrDefault(d)?.GetValue(l) ?? 0;

                            float xPos = xOffset + (d * step);
                            float yPos = getYPos(dataPoint);

                            sb.Append((int)Math.Round(xPos));
                            sb.Append(',');
                            sb.Append((int)Math.Round(yPos));
                            sb.Append(' ');
                        }
                    }

                    string polylinePoints = sb.ToString();

                    line.SeriesPolyLine = polylinePoints;
                    // The fill polygon starts at the bottom-left corner and then follows the line.
                    // It ends at the bottom below the last point, which closes the shape down to
                    // the baseline. The trailing space of the point string separates the last
                    // pair.
                    line.SeriesPolyFillLine = $"{xOffset},{GraphHeight + MarginTop} {polylinePoints}{xOffset + ((DataPointsCount - 1) * step)},{GraphHeight + MarginTop}";
                }

                // Read-outs are recomputed after the new scale and factor are known, in the same
                // way as CursorIndexChanged.
                for (int i = 0; i < LineCount; i++)
                {
                    var l = LinesEx.TryGetOrDefault(i);
                    if (l is not null)
                    {
                        float v = Data.TryGetOrDefault(CanvasCursorDataIndex)?.GetValue(i) ?? 0;
                        l.CursorPointValue = YAxisValueLabelTransformer(v * FactorizerMultiplier * NormalizedValueScale);
                    }
                }

                CursorPointX = CursorPointXTransformer(DataPointsXValues.TryGetOrDefault(CanvasCursorDataIndex));
            }
        }
        catch (Exception ex)
        {
            // The error is logged and StateHasChanged still runs, so the chart shows whatever
            // state was computed.
            logger.LogError(ex, "Refresh failed");
        }

        StateHasChanged();
    }

    /// <summary>
    /// The min argument lets AddRange grow the window to hold the whole batch when it is larger
    /// than DataPointsCount.
    /// </summary>
    private sDataPoint[] ensureDataArray(int min = 0)
    {
        return ensureArrayDataSize(Math.Max(DataPointsCount, min), ref Data);
    }


    private object[] ensureDataPointsXValuesArray()
    {
        return ensureArrayDataSize(DataPointsCount, ref DataPointsXValues);
    }

    /// <summary>
    /// Resizes arr in place when its length differs from cnt, keeping the newest entries at the
    /// end. Growing right-aligns the old entries: [a,b,c] grown to 5 becomes [null,null,a,b,c].
    /// Shrinking keeps the last entries.
    /// </summary>
    private T[] ensureArrayDataSize<T>(int cnt, ref T[] arr)
    {
        bool isNew = false;
        lock (this)
        {
            if (cnt != arr.Length)
            {
                isNew = true;
                if (cnt > arr.Length)
                {
                    // The number of empty slots that open at the front.
                    int offset = cnt - arr.Length;

                    var temp = arr;
                    arr = new T[cnt];
                    for (int i = 0; i < temp.Length; i++)
                    {
                        arr[offset + i] = temp[i];
                    }
                }
                else if (cnt < arr.Length)
                {
                    // Keeps the last DataPointsCount entries.
                    arr = arr.TakeLast(DataPointsCount).ToArray();
                }
            }
        }

        // This runs after the lock is left and moves the cursor back to the newest point after any
        // resize.
        if (isNew && AlwaysShowCursor)
            CursorIndexChanged(0);

        return arr;

    }



    /// <summary>
    /// Appends a batch in order. Each entry shifts the window one place left and stores the new
    /// point last; entries with a null value array are skipped without shifting.
    /// </summary>
    public void AddRange(IEnumerable<(object dataPoint, (float value, object dataPoint)[] Values)> entries)
    {
        if (entries is null)
            return;
        lock (this)
        {
            // The enumerable is read twice: once here to count it, then by the loop.
            ensureDataArray(entries.Count());

            foreach (var (xvalue, values) in entries)
            {
                if (values is null)
                    continue;

                for (int i = 0; i < Data.Length - 1; i++)
                {
                    Data[i] = Data[i + 1];
                }
                // Only the value element of positions 0 to 5 is stored; later values and the
                // dataPoint elements of the tuples are not kept.
                Data[Data.Length - 1] = new sDataPoint(xvalue, values.TryGetOrDefault(0).value, values.TryGetOrDefault(1).value, values.TryGetOrDefault(2).value, values.TryGetOrDefault(3).value, values.TryGetOrDefault(4).value, values.TryGetOrDefault(5).value);
            }
        }

        InvokeAsync(Refresh);
    }

    /// <summary>
    /// Appends one point: shifts the window left by one, drops the oldest and stores the new point
    /// last, then queues a refresh. Calls with no values change nothing.
    /// </summary>
    public void Add(object xvalue, params (float value, object dataPoint)[] values)
    {
        if (values == null || values.Length == 0)
            return;

        lock (this)
        {
            ensureDataArray();

            for (int i = 0; i < Data.Length - 1; i++)
            {
                Data[i] = Data[i + 1];
            }
            Data[Data.Length - 1] = new sDataPoint(xvalue, values.TryGetOrDefault(0).value, values.TryGetOrDefault(1).value, values.TryGetOrDefault(2).value, values.TryGetOrDefault(3).value, values.TryGetOrDefault(4).value, values.TryGetOrDefault(5).value);
        }

        InvokeAsync(Refresh);
    }

    #region LineChart control
    /// <summary>
    /// Interpolation buffers reused across Refresh calls; Refresh replaces them when
    /// DataPointsCount or the sample count changes.
    /// </summary>
    float[] interpolator_yValues;
    float[] interpolator_result;
    Welbelio.Tools.Interpolation.Float_1D_Uniform.Arrays interpolatorHelperArrays;


    /// <summary>
    /// One window slot: an x value and six fixed series values. Series past the sixth read as 0.
    /// </summary>
    class sDataPoint
    {
        public object xvalue;
        public float value0, value1, value2, value3, value4, value5;

        public sDataPoint(object xvalue, float value0, float value1, float value2, float value3, float value4, float value5)
        {
            this.xvalue = xvalue;
            this.value0 = value0;
            this.value1 = value1;
            this.value2 = value2;
            this.value3 = value3;
            this.value4 = value4;
            this.value5 = value5;
        }

        public float GetValue(int n)
        {
            return n switch
            {
                0 => value0,
                1 => value1,
                2 => value2,
                3 => value3,
                4 => value4,
                5 => value5,
                _ => 0,
            };
        }

        /// <summary>
        /// The largest of all six values, including series that no line uses; Refresh uses it to
        /// find the top of the scale when MaxValue is not positive.
        /// </summary>
        public float Max()
        {
            return Math.Max(Math.Max(Math.Max(value0, value1), Math.Max(value2, value3)), Math.Max(value4, value5));
        }
    }

    AddDataPointCommand __AddDataPoint;
    /// <summary>
    /// Links this chart to a data feed command. Assigning the same command again only refreshes. A
    /// new command clears any previous data, registers this chart in its Owners, clears again, then
    /// lets FlushToNewOwner push data into the chart.
    /// </summary>
    [Parameter]
    public AddDataPointCommand AddDataPoint
    {
        get => __AddDataPoint;
        set
        {
            if (value == __AddDataPoint)
            {
                Refresh();
                return;
            }

            if (__AddDataPoint != null)
                Clear();

            __AddDataPoint = value;

            if (value != null)
            {
                value.Owners.Add(this);

                Clear();

                value.FlushToNewOwner?.Invoke(this);
            }

            InvokeAsync(Refresh);
        }
    }

    /// <summary>
    /// Removing this chart from Owners stops the command and linked charts from reaching it after
    /// disposal.
    /// </summary>
    public void Dispose()
    {
        __AddDataPoint?.Owners?.Remove(this);
        __AddDataPoint = null;
    }

    #endregion

    #region Rendering

    /// <summary>
    /// Builds the SVG from cached state only; all the numbers come from Refresh, CursorIndexChanged
    /// and the layout properties.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        int yLabelsLeft = MarginLeft + YAxisValueLabelsWidth;
        int graphLeft = MarginLeft + YAxisValueLabelsWidth + MarginTop;
        int graphRight = graphLeft + GraphWidth;
        int graphBottom = GraphHeight + MarginTop;

        // Y labels are listed from top to bottom, since SVG y grows downward.
        string[] yLabels = { _YAxisValueLabel100, _YAxisValueLabel75, _YAxisValueLabel50, _YAxisValueLabel25, _YAxisValueLabel0 };
        string[] xLabels = { _XAxisValueLabel0, _XAxisValueLabel25, _XAxisValueLabel50, _XAxisValueLabel75, _XAxisValueLabel100 };
        string[] xLabels2 = { _XAxisValueLabel2_0, _XAxisValueLabel2_25, _XAxisValueLabel2_50, _XAxisValueLabel2_75, _XAxisValueLabel2_100 };

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", Id);
        builder.AddAttribute(2, "style", "width:inherit; height:inherit;");
        builder.AddAttribute(3, "onmouseover", EventCallback.Factory.Create<MouseEventArgs>(this, Mouse_Enter));
        builder.AddAttribute(4, "onmouseout", EventCallback.Factory.Create<MouseEventArgs>(this, Mouse_Leave));
        builder.AddAttribute(5, "onmousemove", EventCallback.Factory.Create<MouseEventArgs>(this, Mouse_Move));

        builder.OpenElement(6, "svg");
        builder.AddAttribute(7, "xmlns", "http://www.w3.org/2000/svg");
        // The viewBox matches the measured container size, so one SVG unit equals one measured
        // pixel at full size.
        builder.AddAttribute(8, "viewBox", "0 0 " + ContainerWidth.ToString() + " " + ContainerHeight.ToString());
        builder.AddAttribute(9, "style", "width:100%; height:100%; font-weight:normal;");

        //title and axis labels
        builder.OpenElement(10, "g");
        builder.AddAttribute(11, "fill", "white");
        builder.AddAttribute(12, "text-anchor", "end");

        builder.OpenElement(13, "text");
        builder.AddAttribute(14, "x", graphLeft + GraphWidth / 2);
        builder.AddAttribute(15, "y", (int)Math.Ceiling(TitleFontsize / 2f) + 2);
        builder.AddAttribute(16, "font-size", TitleFontsize.ToString() + "px");
        builder.AddAttribute(17, "text-anchor", "middle");
        builder.AddContent(18, Title ?? string.Empty);
        builder.CloseElement();

        for (int k = 0; k < 5; k++)
        {
            builder.OpenElement(19, "text");
            builder.AddAttribute(20, "x", yLabelsLeft);
            // Each y label is placed 3 units below its grid line.
            builder.AddAttribute(21, "y", YAxisStep * k + MarginTop + 3);
            builder.AddAttribute(22, "font-size", YAxisValueLabelFontSize);
            builder.AddContent(23, yLabels[k] ?? string.Empty);
            builder.CloseElement();
        }

        for (int row = 0; row < 2; row++)
        {
            var labels = row == 0 ? xLabels : xLabels2;
            for (int k = 0; k < 5; k++)
            {
                builder.OpenElement(24, "text");
                // The first four labels are centred on their quarter step. The last is
                // right-aligned near the plot's right end so it stays inside the chart.
                builder.AddAttribute(25, "x", k < 4 ? graphLeft + XAxisStep * k : yLabelsLeft + XAxisStep * 4 + 15);
                // The second row sits MarginTop units below the first.
                builder.AddAttribute(26, "y", graphBottom + 20 + row * MarginTop);
                builder.AddAttribute(27, "text-anchor", k < 4 ? "middle" : "end");
                builder.AddAttribute(28, "font-size", XAxisValueLabelFontSize);
                builder.AddContent(29, labels[k] ?? string.Empty);
                builder.CloseElement();
            }
        }
        builder.CloseElement();

        //ticks and grid
        builder.OpenElement(30, "g");
        builder.AddAttribute(31, "stroke", "white");

        // A y tick is drawn only for label slots that are switched on.
        for (int k = 0; k < 5; k++)
        {
            if (yLabels[k] != null)
            {
                builder.OpenElement(32, "line");
                builder.AddAttribute(33, "x1", yLabelsLeft + 6);
                builder.AddAttribute(34, "x2", yLabelsLeft + MarginTop);
                builder.AddAttribute(35, "y1", YAxisStep * k + MarginTop);
                builder.AddAttribute(36, "y2", YAxisStep * k + MarginTop);
                builder.AddAttribute(37, "shape-rendering", "crispedges");
                builder.CloseElement();
            }
        }

        for (int k = 0; k < 5; k++)
        {
            if (xLabels[4 - k] != null)
            {
                builder.OpenElement(38, "line");
                builder.AddAttribute(39, "x1", graphLeft + XAxisStep * k);
                builder.AddAttribute(40, "x2", graphLeft + XAxisStep * k);
                builder.AddAttribute(41, "y1", graphBottom);
                builder.AddAttribute(42, "y2", graphBottom + 4);
                builder.AddAttribute(43, "shape-rendering", "crispedges");
                builder.CloseElement();
            }
        }

        // The five horizontal grid lines are always drawn, whether or not their labels are on.
        for (int k = 0; k < 5; k++)
        {
            builder.OpenElement(44, "line");
            builder.AddAttribute(45, "x1", graphLeft);
            builder.AddAttribute(46, "x2", graphRight);
            builder.AddAttribute(47, "y1", YAxisStep * k + MarginTop);
            builder.AddAttribute(48, "y2", YAxisStep * k + MarginTop);
            builder.AddAttribute(49, "stroke", "#AAA5");
            builder.AddAttribute(50, "shape-rendering", "crispedges");
            builder.CloseElement();
        }
        builder.CloseElement();

        //series
        if (Fill)
        {
            builder.OpenElement(51, "g");
            foreach (var line in LinesEx)
            {
                if (line.IsVisible)
                {
                    builder.OpenElement(52, "polyline");
                    builder.AddAttribute(53, "fill", line.Color);
                    // The opacity is per-series fill opacity times FillMultiplier, passed through
                    // Saturate and QuantizeRound and written in invariant format.
                    builder.AddAttribute(54, "fill-opacity", Extensions.ToStringInvariant(Extensions.QuantizeRound(Extensions.Saturate(globalFillOpacity * line.FillMultiplier), 100f)));
                    builder.AddAttribute(55, "points", line.SeriesPolyFillLine);
                    builder.AddAttribute(56, "shape-rendering", "optimizeSpeed");
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
        }

        builder.OpenElement(57, "g");
        foreach (var line in LinesEx)
        {
            if (line.IsVisible)
            {
                builder.OpenElement(58, "polyline");
                builder.AddAttribute(59, "stroke", line.Color);
                builder.AddAttribute(60, "fill", "none");
                builder.AddAttribute(61, "stroke-width", "1.35px");
                builder.AddAttribute(62, "points", line.SeriesPolyLine);
                builder.AddAttribute(63, "shape-rendering", "geometricPrecision");
                builder.CloseElement();
            }
        }
        builder.CloseElement();

        //axes
        builder.OpenElement(64, "g");
        builder.AddAttribute(65, "stroke", "#888");

        builder.OpenElement(66, "line");
        builder.AddAttribute(67, "x1", graphLeft);
        builder.AddAttribute(68, "x2", graphLeft);
        builder.AddAttribute(69, "y1", MarginTop);
        builder.AddAttribute(70, "y2", graphBottom);
        builder.AddAttribute(71, "stroke-width", "1.35px");
        builder.AddAttribute(72, "shape-rendering", "crispedges");
        builder.CloseElement();

        builder.OpenElement(73, "line");
        builder.AddAttribute(74, "x1", graphLeft);
        builder.AddAttribute(75, "x2", graphRight);
        builder.AddAttribute(76, "y1", graphBottom);
        builder.AddAttribute(77, "y2", graphBottom);
        builder.AddAttribute(78, "stroke-width", "1.35px");
        builder.AddAttribute(79, "shape-rendering", "crispedges");
        builder.CloseElement();

        builder.CloseElement();

        //cursor
        if (IsMouseOverCanvas || AlwaysShowCursor)
        {
            // CanvasCursorPointLeft is relative to the plot, so the plot's left edge is added
            // here.
            int cursorLeft = graphLeft + CanvasCursorPointLeft;

            builder.OpenElement(80, "g");
            builder.AddAttribute(81, "stroke", "white");

            builder.OpenElement(82, "line");
            builder.AddAttribute(83, "x1", cursorLeft);
            builder.AddAttribute(84, "x2", cursorLeft);
            builder.AddAttribute(85, "y1", MarginTop);
            builder.AddAttribute(86, "y2", graphBottom);
            builder.AddAttribute(87, "stroke-dasharray", "2,2");
            builder.CloseElement();

            foreach (var line in LinesEx)
            {
                if (line.IsVisible)
                {
                    builder.OpenElement(88, "circle");
                    builder.AddAttribute(89, "cx", cursorLeft);
                    // The marker for each series is placed by its position in LinesEx, using the
                    // same scaling as the polylines.
                    builder.AddAttribute(90, "cy", getYPos(Data.TryGetOrDefault(CanvasCursorDataIndex)?.GetValue(LinesEx.IndexOf(line)) ?? 0));
                    builder.AddAttribute(91, "r", "4");
                    builder.AddAttribute(92, "fill", line.Color);
                    builder.AddAttribute(93, "stroke", "none");
                    builder.CloseElement();
                }
            }
            builder.CloseElement();

            if (CursorPointInfo_Show)
            {
                // The read-out panel sits in the space that GraphWidth reserves to the right of
                // the plot.
                int infoLeft = graphRight + MarginTop;

                builder.OpenElement(94, "g");

                builder.OpenElement(95, "text");
                builder.AddAttribute(96, "x", infoLeft);
                builder.AddAttribute(97, "y", CursorPointInfo_Top + 2);
                builder.AddAttribute(98, "text-anchor", "start");
                builder.AddAttribute(99, "fill", "white");
                builder.AddContent(100, "# ");
                builder.AddContent(101, CursorPointX);
                builder.CloseElement();

                for (int i = 0; i < LineCount; i++)
                {
                    if (LinesEx[i].IsVisible)
                    {
                        builder.OpenElement(102, "circle");
                        builder.AddAttribute(103, "cx", infoLeft);
                        // Rows are 16 units apart; a hidden series keeps its row empty, so the
                        // rows stay aligned with the series indices.
                        builder.AddAttribute(104, "cy", CursorPointInfo_Top + 16 + i * 16);
                        builder.AddAttribute(105, "r", "4");
                        builder.AddAttribute(106, "fill", LinesEx[i].Color);
                        builder.AddAttribute(107, "stroke", "none");
                        builder.CloseElement();

                        builder.AddMarkupContent(108, $"<text x=\"{infoLeft + MarginTop}\" y=\"{CursorPointInfo_Top + 16 + i * 16 + 4}\" text-anchor=\"start\" fill=\"white\">{LinesEx[i].CursorPointValue}</text>");
                    }
                }

                builder.CloseElement();
            }
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    #endregion
            
}
