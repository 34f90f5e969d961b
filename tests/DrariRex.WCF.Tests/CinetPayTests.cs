using System.Collections.Generic;
using System.IO;
using DrariRex.DTO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrariRex.WCF.Tests
{
    /// <summary>The four CinetPay calls, answered by the stand-in of stubs/cinetpay/ that start.sh runs.</summary>
    public class CinetPayTests
    {
        /// <summary>
        /// The settings are read once, when the class is first used, so the expected credentials
        /// and balance follow the file rather than values fixed in the tests.
        /// </summary>
        private static readonly JObject Reglages = JObject.Parse(File.ReadAllText(Path.Combine(Outils.Racine, "stubs", "cinetpay", "settings.json")));

        private static clsDataToken Jeton()
        {
            // A refused login leaves data null, as the login test shows, so this helper only works
            // with the right password.
            return Outils.Service().pvgDemendetoken(new clsCinetpaytoken { Apikey = (string)Reglages["apikey"], Password = (string)Reglages["password"] })[0].data;
        }

        [Fact]
        public void Login_GivesATokenForTheRightPasswordOnly()
        {
            Assert.Equal(32, Jeton().token.Length);
            clsCinetpay vloRefus = Outils.Service().pvgDemendetoken(new clsCinetpaytoken { Apikey = (string)Reglages["apikey"], Password = "wrong" })[0];
            Assert.Equal("INVALID_CREDENTIALS", vloRefus.message);
            Assert.Null(vloRefus.data);
        }

        [Fact]
        public void AddContact_ReturnsTheContactsWithTheirStatus()
        {
            List<clsCinetpayContact> vlsContacts = new List<clsCinetpayContact>
            {
                new clsCinetpayContact { prefix = "225", phone = "0102030405", name = "Awa", surname = "Kone", email = "awa@example.com" },
                new clsCinetpayContact { prefix = "225", name = "No phone" }
            };
            clsDataContact vloReponse = Outils.Service().pvgAddContact(vlsContacts, Jeton())[0];
            Assert.Equal(0, vloReponse.code);
            // The second contact has no phone, so its phone stays null and its status is
            // ERROR_INVALID_PHONE, while the call's code is still 0.
            Assert.Equal(new[] { "0102030405", null }, new[] { vloReponse.data[0].phone, vloReponse.data[1].phone });
            Assert.Equal(new[] { "success", "ERROR_INVALID_PHONE" }, new[] { vloReponse.data[0].status, vloReponse.data[1].status });
        }

        [Fact]
        public void Balance_AnswersTheStandInsBalanceForAValidTokenOnly()
        {
            clsSoldecompteTransfertCinetpay vloSolde = Outils.Service().pvgSOLDE_COMPTE_TRANSFERT_CINET_PAY(Jeton().token);
            Assert.Equal((string)Reglages["balance"], vloSolde.data["available"]);
            Assert.Equal("INVALID_TOKEN", Outils.Service().pvgSOLDE_COMPTE_TRANSFERT_CINET_PAY("none").message);
        }

        [Fact]
        public void Transfer_IsRefused()
        {
            List<clsCinetpayMoneyContac> vlsTransferts = new List<clsCinetpayMoneyContac> { new clsCinetpayMoneyContac { prefix = "225", phone = "0102030405", amount = "5000", client_transaction_id = Outils.Unique("T") } };
            clsDataTransferts vloReponse = Outils.Service().pvgAddTransfert(vlsTransferts, Jeton())[0];
            Assert.Equal("TRANSFER_REFUSED", vloReponse.message);
            Assert.Equal("REFUSED", vloReponse.data[0].status);
            // Even when refused, the answer echoes the client_transaction_id that was sent.
            Assert.Equal(vlsTransferts[0].client_transaction_id, vloReponse.data[0].client_transaction_id);
        }
    }
}
