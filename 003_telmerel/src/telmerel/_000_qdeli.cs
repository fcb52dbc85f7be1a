namespace telmerel
{
    /// <summary>
    /// Menu function numbers of _005_Functions.functionExec, grouped by thousands per menu area. Fixed by callers:
    /// M_TAKUHAI2 = 4002 (the views' "→得意先リスト") and the shop pages 6506/6507 (literal cases).
    /// </summary>
    public static class _000_qdeli
    {
        // 得意先・順路
        public const int F_TkNo = 1001, F_TkJuro = 1002, F_SyCJuro = 1003, M_DELIVERY = 1004, MC_Delivery = 1005;
        // 契約・売上
        public const int MC_CotructProducts = 2001, MC_CotructCancel = 2002, MC_ConstractStop = 2003, F_mass = 2004, MC_LongVacation = 2005,
            MC_TempClose = 2006, MC_HAISYOKU_KYUUSIYA_ENT = 2007, MC_OpenSale = 2101, MC_MonitorSale = 2102;
        // 請求・入金
        public const int M_SEIKYU = 3001, L_SEIKYU = 3002, L_F_SEIKYU = 3003, L_FUTO_SEIKYU = 3004, M_ZANDAKA = 3005, MC_SEIKYU_CANCEL = 3006,
            M_NYUKIN = 3101, MC_NYUKIN = 3102, MN_NYUKIN = 3103, MC_NYBAR = 3104, M_NYUKIN_MONITOR = 3105, M_NYUKIN_SYBT = 3106,
            MC_NYUKIN_CANCEL = 3107, M_FDCARD_ENT = 3108, M_FDCARD_ENT2 = 3109;
        // 得意先リスト・集計表
        public const int M_TAKUHAI = 4001, M_TAKUHAI2 = 4002,
            M_HAISYOKU_SYUKEI = 4101, M_URIAGEHOKOKUSHO = 4102, M_SYOHINHAISYOKUSYUKEI = 4103, M_SYOHINHAISYOKU_ITIRAN = 4104,
            M_SYOUHINHAISYOKU_CROSS = 4105, M_KEIYAKU_ZOUGENITIRAN = 4106, M_SYOUHINHAISYOKU_PAPER = 4107, M_KORYO_CK = 4108,
            M_SYOUHINHAISYOKURANK = 4109, M_KARENDA_GATA = 4110, M_KEIYAKU_TEISI = 4111, M_KEIYAKU_TEISI_KAISI = 4112,
            M_KEIYAKU_KEIYAKU_TEISI = 4113, M_KEIYAKU_TEISI_KAISI2 = 4114, M_TAKU = 4115, M_NOHIN_COUNT = 4116, F_M_S_SOUKYAKU = 4117,
            M_ATOKAU_KACYURITU = 4118, M_HAISOUKOSUUKEISAN = 4119;
        // 台帳
        public const int MC_M_S_MAKER_ENT = 5001, MC_M_S_BUNRUI_ENT = 5002, MC_M_S_KIHON_ENT = 5003, MC_M_S_OPERATOR_ENT = 5004,
            MC_M_S_COURSE_ENT = 5005, MC_M_S_TKS_BUNRUI1_ENT = 5006, MC_M_S_TOKUI_ENT = 5007, MC_M_S_BANK_ENT = 5008, MC_M_S_TANKA_ENT = 5009,
            MC_M_S_KEISHOU_ENT = 5010, MC_M_S_GYOMU_ENT = 5011, MC_M_S_SHUBETSU_ENT = 5012, MC_M_RUNTIMEHOURRATE = 5013, MC_M_S_SEIZOU_ENT = 5014,
            MC_M_S_PATTAN_ENT = 5015, MC_M_S_TANNI_ENT = 5016, MC_M_S_NYUKIN_ENT = 5017, MC_M_S_HAISO_ENT = 5018, MC_M_TEKIYO_ENT = 5019,
            MC_M_S_SOUKYAKU_ENT = 5020, MC_M_S_SOUKYAKU_KEITAI_ENT = 5021, MC_TOKUI_ORIGINAL_POINT = 5022;
        // ヘルプ・ウェブ (6506/6507: ショップ)
        public const int HELP_MANUAL_ONLINE = 6501;
        public const string manualURL = "http://shop.example/manual/";

        /// <summary>
        /// Product name for the user (wndInformation2 title and file name): this program's assembly name.
        /// </summary>
        public static string APPNAME(_020_db db)
        {
            return typeof(_000_qdeli).Assembly.GetName().Name;
        }
    }
}
