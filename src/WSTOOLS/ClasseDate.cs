using System;
using System.Globalization;

namespace WEB.WSTOOLS.clsDate
{
    public class ClasseDate
    {
        /// <summary>A date text, read in the current culture, becomes dd/MM/yyyy; an empty text stays empty.</summary>
        public static string pvgFormaterDate(string vppDate)
        {
            if (string.IsNullOrEmpty(vppDate))
                return "";
            return DateTime.Parse(vppDate).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }
    }
}
