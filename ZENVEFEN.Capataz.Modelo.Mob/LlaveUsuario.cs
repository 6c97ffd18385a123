/*
 * Stores a user key and user name in SQLite, cleaning both on assignment. The key passes through
 * CorrigeNroLlave and then ValidaNroLlave, so Llave holds either a valid key or an empty string.
 */
using System;
using SQLite;


namespace ZENVEFEN.Capataz.Modelo.Mob
{
    public class LlaveUsuario : PocoClass
    {
        private string _llave;
        private string _usuario;

        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int IdItem { get; set; }

        public string Llave
        {
            get { return _llave; }
            set
            {
                // A value that fails validation is stored as "" instead of throwing; a null value
                // throws on ToUpper.
                value = CorrigeNroLlave(value);
                if (!ValidaNroLlave(value)) value = "";
                _llave = value;
            }
        }


        public String Usuario
        {
            get { return _usuario; }
            // Uppercases and trims both ends; a null value throws.
            set { _usuario = value.ToUpper().TrimEnd().TrimStart(); }

        }



        public Boolean AzureReg { get; set; }

        public EstadosCuentasMobile Estado { get; set; }

        /// <summary>
        /// Uppercases and trims, then, if the key is longer than 4 characters and has no dash at
        /// index 4, rebuilds it as the first 4 characters, a dash and the last 5: "123a45678"
        /// becomes "123A-45678".
        /// </summary>
        private static string CorrigeNroLlave(string nroLlave)
        {
            nroLlave = nroLlave.ToUpper().TrimEnd().TrimStart();

            if (nroLlave.Length > 4)
                if (nroLlave.Substring(4, 1) != "-") nroLlave = String.Format("{0}-{1}", nroLlave.Substring(0, 4), nroLlave.Substring(nroLlave.Length - 5));

            return nroLlave;
        }


        /// <summary>
        /// Normalizes first, so "123a45678" becomes "123A-45678" and passes the 10-character test:
        /// digits at 0-2, a letter at 3, the dash at 4, and digits at 5-9.
        /// </summary>
        public static Boolean ValidaNroLlave(string nroLlave)
        {
            nroLlave = CorrigeNroLlave(nroLlave);
            var bRes = false;

            if (!bRes)
                if (nroLlave.Length == 9)
                    bRes = (Char.IsDigit(nroLlave[0]) && Char.IsDigit(nroLlave[1]) && Char.IsDigit(nroLlave[2])
                    && Char.IsLetter(nroLlave[3])
                    && Char.IsDigit(nroLlave[4]) && Char.IsDigit(nroLlave[5]) && Char.IsDigit(nroLlave[6]) &&
                    Char.IsDigit(nroLlave[7]) && Char.IsDigit(nroLlave[8]));


            if (!bRes)
                if (nroLlave.Length == 10)
                    bRes = (Char.IsDigit(nroLlave[0]) && Char.IsDigit(nroLlave[1]) && Char.IsDigit(nroLlave[2])
                    && Char.IsLetter(nroLlave[3]) && Char.IsPunctuation(nroLlave[4])
                    && Char.IsDigit(nroLlave[5]) && Char.IsDigit(nroLlave[6]) && Char.IsDigit(nroLlave[7])
                    && Char.IsDigit(nroLlave[8]) && Char.IsDigit(nroLlave[9]));



            return bRes;
        }

    }
}
