namespace _000VB
{
    public static class Mod_VB
    {
        /// <summary>
        /// One value boxed for MySql.Execute's object argument; the callbacks read it as ((dynamic)obj).id.
        /// </summary>
        public class VAR<T>
        {
            public T id;
            public VAR(T id) { this.id = id; }
        }
    }
}
