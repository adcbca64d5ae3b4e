/*
 * Drives the generate_key_pair command in-process through the protocol object and checks the JSON
 * it returns: the status codes, the card's serial and model, and a CSR that BouncyCastle must
 * verify, whose subject is CN plus the card serial and whose key is of the requested type. The
 * Generate helper disposes the dialogs object when the request ends, so whatever it sets up lasts
 * for that one call only.
 */
using System;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Pkcs;
using Xunit;

namespace DesktopCardService.Tests
{
    [Collection("stub")]
    public class GenerateTests
    {
        /// <summary>
        /// Parameters are spliced into the request object as they stand, so they must begin with a
        /// comma; keyAlg "EC_P256" becomes ,"key_alg":"EC_P256", and an empty string adds no
        /// member.
        /// </summary>
        static JObject Generate(string parameters, CardDialogs dialogs)
        {
            ServerInterface protocol = new NqcertmgrProtocolParam("t-gen", "", new System.Threading.CancellationTokenSource());
            using (dialogs)
            {
                // Every status these tests expect, including user_cancelled, card_not_found and
                // invalid_parameter, comes back with Process returning true, so this assertion
                // holds for errors too.
                Assert.True(ProtocolTests.Process(protocol, ProtocolTests.Request("t-gen", "generate_key_pair", parameters), out string response, out _));
                return JObject.Parse(response);
            }
        }

        [Theory]
        [InlineData("EC_P256", typeof(ECPublicKeyParameters))]
        [InlineData("RSA2048", typeof(RsaKeyParameters))]
        public void KeyPairIsMadeOnTheCardAndItsCsrComesBack(string keyAlg, Type keyParameters)
        {
            JObject response = Generate(@",""key_alg"":""" + keyAlg + @"""", new CardDialogs(CardDialogs.Pin));

            Assert.Equal("ok", (string)response["status"]);
            var token = Token.Info();
            Assert.Equal(token.SerialNumber, (string)response["result"]["smartcard_id"]);
            Assert.Equal(token.Model, (string)response["result"]["smartcard_model"]);
            var csr = new Pkcs10CertificationRequest(Convert.FromBase64String((string)response["result"]["csr"]));
            Assert.True(csr.Verify());
            // A card serial of 0123456789abcdef is expected as the subject "CN=0123456789abcdef".
            Assert.Equal("CN=" + token.SerialNumber, csr.GetCertificationRequestInfo().Subject.ToString());
            Assert.IsType(keyParameters, csr.GetPublicKey());
        }

        [Fact]
        public void ShortAndWrongPinsWarnAndAskAgain()
        {
            // There are three entries, and the test expects two dialog records and two message
            // boxes: one warning for the too-short "12", one for the wrong "0000", and the third
            // entry is accepted.
            var dialogs = new CardDialogs("12", "0000", CardDialogs.Pin);

            JObject response = Generate(@",""key_alg"":""EC_P384""", dialogs);

            Assert.Equal("ok", (string)response["status"]);
            Assert.Equal(2, dialogs.Dialogs.Count);
            Assert.Equal(2, dialogs.MessageBoxes);
        }

        [Fact]
        public void CancelGivesUserCancelled()
        {
            // Dialogs built with no arguments are expected to end in user_cancelled with no result
            // member at all.
            JObject response = Generate(@",""key_alg"":""EC_P256""", new CardDialogs());

            Assert.Equal("user_cancelled", (string)response["status"]);
            Assert.Null(response["result"]);
        }

        [Fact]
        public void NoCardOfASupportedModelGivesCardNotFound()
        {
            // Config.CardModels is static and shared with later tests, so the finally block puts
            // the saved list back even when an assertion fails.
            string models = Config.CardModels;
            Config.CardModels = "Other card";
            try
            {
                var dialogs = new CardDialogs(CardDialogs.Pin);
                Assert.Equal("card_not_found", (string)Generate(@",""key_alg"":""EC_P256""", dialogs)["status"]);
                // No dialog is recorded, so the model check must happen before any PIN prompt.
                Assert.Empty(dialogs.Dialogs);
            }
            finally
            {
                Config.CardModels = models;
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData(@",""key_alg"":""RSA1024""")]
        public void MissingOrUnknownKeyAlgIsInvalid(string parameters)
        {
            // Both a missing key_alg and the unsupported RSA1024 are rejected as
            // invalid_parameter.
            Assert.Equal("invalid_parameter", (string)Generate(parameters, new CardDialogs())["status"]);
        }
    }
}
