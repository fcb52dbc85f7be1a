namespace _600SENDMAILMODULES
{
    /// <summary>
    /// Mail module, one per process (getInstance).
    /// </summary>
    public class _600_SendMail
    {
        private static readonly _600_SendMail instance = new _600_SendMail();

        private _600_SendMail() { }

        public static _600_SendMail getInstance() { return instance; }
    }
}
