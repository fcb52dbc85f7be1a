namespace telmerel
{
    public static class Module99
    {
        /// <summary>item tax modes of the reduced rate (税率1): r 外税, s 内税 — the "(※)" mark of _501_PrnBill.Type05Data (the sibling files test 1 and 3)</summary>
        public enum TAXKINDCODE { r = 1, s = 3 }
    }
}
