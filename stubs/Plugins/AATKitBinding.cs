// Stand-in for the AATKit ad SDK's Unity binding: the SDK is not here, so it serves no ads.
public static class AATKitBinding
{
    /// <summary>The AATKit SDK version: there is no SDK on this host.</summary>
    public static string GetVersion()
    {
        return "none (stand-in)";
    }
}
