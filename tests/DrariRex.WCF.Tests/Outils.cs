using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DrariRex.DTO.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DrariRex.WCF.Tests
{
    /// <summary>What the tests share: the service as WCF creates it, request lists, unique values and the mail sink's log.</summary>
    public static class Outils
    {
        /// <summary>
        /// Outside a web host, Mono's System.Web swaps the configuration for an empty web one the first time HttpUtility
        /// looks for its encoder (the CinetPay calls encode JSON); giving it its encoder keeps App.config in force.
        /// </summary>
        static Outils()
        {
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder();
        }

        public static readonly string Racine = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));

        /// <summary>A new service object, with the template folder that Global.asax.cs sets on every request.</summary>
        public static NorneLiaCleanServices Service()
        {
            clsDeclaration.PATHhtmlTemplate = Path.Combine(Racine, "src", "HtmlTemplate") + "/";
            return new NorneLiaCleanServices();
        }

        public static clsObjetEnvoi Operation(string vppType)
        {
            return new clsObjetEnvoi { TYPEOPERATION = vppType };
        }

        /// <summary>One list request whose OE_PARAM holds the given values.</summary>
        public static List<clsObjetEnvoiListe> Liste(params string[] vppParametres)
        {
            return new List<clsObjetEnvoiListe> { new clsObjetEnvoiListe { clsObjetEnvoi = Operation("0"), OE_PARAM = vppParametres } };
        }

        public static List<T> Un<T>(T vppObjet)
        {
            return new List<T> { vppObjet };
        }

        /// <summary>The answer of an operation that did its work.</summary>
        public static void Reussi(clsResultat vppResultat)
        {
            Assert.True(vppResultat.SL_CODEMESSAGE == "SUCCESS", vppResultat.SL_MESSAGE);
            Assert.Equal("TRUE", vppResultat.SL_RESULTAT);
        }

        /// <summary>The answer of a list that found nothing.</summary>
        public static void Absent(clsResultat vppResultat)
        {
            Assert.Equal("GNE0280", vppResultat.SL_CODEMESSAGE);
            Assert.Equal("FALSE", vppResultat.SL_RESULTAT);
        }

        public static string Unique(string vppPrefixe)
        {
            return vppPrefixe + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>True once the mail sink (start.sh) has printed a message that contains the text, waiting up to 10 s.</summary>
        public static bool MailRecu(string vppTexte)
        {
            string vlsFichier = Path.Combine(Racine, ".run", "smtp.log");
            for (int i = 0; i < 50; i++)
            {
                using (FileStream vlf = new FileStream(vlsFichier, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader vlr = new StreamReader(vlf))
                    if (vlr.ReadToEnd().Contains(vppTexte))
                        return true;
                Thread.Sleep(200);
            }
            return false;
        }
    }
}
