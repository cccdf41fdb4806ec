/*
 * Holds percentile summaries: an eight-point struct, and a five-point struct that can be built
 * from one value, from five values or from the larger struct.
 */
namespace Welbelio.Glow.SDK.Lighthouse.API
{
    public struct MetricsPercentiles<T>
    {
        public T P0     { get; set; }
        public T P25    { get; set; }
        public T P50    { get; set; }
        public T P75    { get; set; }
        public T P90    { get; set; }
        public T P95    { get; set; }
        public T P99    { get; set; }
        public T P100   { get; set; }
    }
    public struct MetricsPercentiles1<T>
    {
        public T P0     { get; set; }
        public T P50    { get; set; }
        public T P75    { get; set; }
        public T P95    { get; set; }
        public T P100   { get; set; }

        /// <summary>
        /// Sets all five points to v, so v = 3 yields 3 for every point from P0 through P100.
        /// </summary>
        public MetricsPercentiles1(T v)
        {
            P0 = v;
            P50 = v;
            P75 = v;
            P95 = v;
            P100 = v;
        }

        /// <summary>
        /// The parameters share the property names, so this. selects the property.
        /// </summary>
        public MetricsPercentiles1(T P0, T P50, T P75, T P95, T P100)
        {
            this.P0 = P0;
            this.P50 = P50;
            this.P75 = P75;
            this.P95 = P95;
            this.P100 = P100;
        }

        /// <summary>
        /// Copies the five points both structs share and drops P25, P90 and P99 from parent.
        /// </summary>
        public MetricsPercentiles1(MetricsPercentiles<T> parent)
        {
            this.P0 = parent.P0;
            this.P50 = parent.P50;
            this.P75 = parent.P75;
            this.P95 = parent.P95;
            this.P100 = parent.P100;
        }
    }
}
