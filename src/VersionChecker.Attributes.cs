public partial class VersionChecker
{
    // Remote config takes user and app attributes; this app sends none.
    public struct userAttributes { }
    public struct appAttributes { }
}
