// Stand-in for DevExpress written for this project: DevExpress.Xpf.Charts points that hold their values (no drawing).
namespace DevExpress.Xpf.Charts
{
    public class SeriesPoint
    {
        public SeriesPoint() { }
        public SeriesPoint(string argument, double value) { Argument = argument; Value = value; }
        public string Argument { get; set; }
        public double Value { get; set; }
    }
}
