// Stand-in for DevExpress written for this project: DevExpress.Utils values (no drawing).
namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}
