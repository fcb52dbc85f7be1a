namespace _570_CTIMODULES
{
    /// <summary>
    /// CTI module object held by the main module. CTIPROGNAME is the name under which the CTI
    /// client (telbevex4client.exe) is entered in HKCU ...\CurrentVersion\Run (with a suffix).
    /// </summary>
    public class _570_CTI
    {
        public const string CTIPROGNAME = "telbevex4client";
    }
}
