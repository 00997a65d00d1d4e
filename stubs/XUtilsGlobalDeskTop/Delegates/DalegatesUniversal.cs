// Stand-in for the XUtils library (XUtilsGlobalDeskTop): general-purpose delegate types.
namespace XUtils.Delegates
{
    public static class DalegatesUniversal
    {
        public delegate void DelegateUniversalVoidToVoid();
        public delegate void DelegateUniversalGenerToVoid<T>(T value);
        public delegate string DelegateUniversalStringToString(string key);
    }
}
