/// <summary>
/// Macros related to QCAR.
/// </summary>
internal struct QCARMacros
{
    /// <summary>
    ///  Location of QCAR dll on windows.
    /// </summary>
    public const string PLATFORM_DLL = "QCARWrapper";
}
