namespace telmerel
{
    /// <summary>
    /// Argument bag of _020_db_Navi.InitSetting(object, con), which reads these names through dynamic.
    /// </summary>
    public class bf<T1, T2, T3, T4>
    {
        public T1 courseno;
        public T2 sectioncode;
        public T3 coursebasetype;
        public T4 devicelist;

        public bf(T1 courseno, T2 sectioncode, T3 coursebasetype, T4 devicelist)
        {
            this.courseno = courseno;
            this.sectioncode = sectioncode;
            this.coursebasetype = coursebasetype;
            this.devicelist = devicelist;
        }
    }
}
