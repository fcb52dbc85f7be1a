/*
 * Checks licence and option flags for two features, reading the key store through v6 and the Sys
 * settings held by the _020_db each constructor receives.
 */
using Microsoft.Win32;

namespace telmerel
{
    public class _001_Licence_Yamato
    {
        _020_db db;
        _900VB6LIKEMODULES._900_VB6Modules v6;
        const string H_RegKey = @"SOFTWARE\MITEBEX\QDELI5\OPTION\YAMATO";



        public _001_Licence_Yamato(_020_db _db)
        {
            db = _db;
            v6 = _db.v6;
        }

        public bool Enabled()
        {
            // Reads the shared licence key rather than H_RegKey, and counts as enabled only when
            // that key starts with the fixed prefix.
            return v6._getini(@"SOFTWARE\MITEBEX\QDELI5\LIC", "LICENCEKEY").StartsWith("QY5K");
        }
    }

    public class _001_Licence_TPW
    {
        _020_db db;
        _900VB6LIKEMODULES._900_VB6Modules v6;
        const string H_RegKey = @"SOFTWARE\MITEBEX\QDELI5\OPTION\TPW";
        public _001_Licence_TPW(_020_db _db)
        {
            db = _db;
            v6 = _db.v6;
        }

        public bool Enabled()
        {
            return v6._getini(H_RegKey, "LICENCEKEY").Length>0;
        }

        public bool AutoSeikyuMake()
        {
            // Any stored value other than 2 turns automatic creation on.
            return !(v6.intValue(db.Sys.GetValue(H_RegKey, "TPW_AUTOSEIKYUMAKE")) == 2);
        }

        public bool EnabledSystemData()
        {
            return  v6.intValue(db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\TPW", "TPW_ENABLED")) == 1;
        }

        public void EnabledSystemData(bool value) 
        {
            // Writes "1" for true and "2" for false, matching the read above, which treats only 1
            // as enabled.
            db.Sys.Add(db.Sys.Set(0, @"SOFTWARE\MITEBEX\QDELI5\TPW", "TPW_ENABLED", value ? "1" : "2"));
        }
    }
}
