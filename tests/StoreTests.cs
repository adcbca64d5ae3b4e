/*
 * Drives store_certificate. Card builds the three card members and Store returns only the response
 * status. Store also checks that Process's return matches the expectation: true for requests that
 * are handled, false for refused parameters. The main test first has the stub issue a certificate:
 * a CSR generated on the card is posted as a result, and the certificate is then fetched from
 * /certificate/ plus the task id. The key_not_found test posts a CSR for a key made off the card
 * in the same way.
 */
using System;
using System.Security.Cryptography;
using System.Threading;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Xunit;

namespace DesktopCardService.Tests
{
    [Collection("stub")]
    public class StoreTests
    {
        /// <summary>
        /// The returned fragment begins with a comma, so it can be spliced into
        /// ProtocolTests.Request.
        /// </summary>
        static string Card(string cardId, string model, string certificateUrl)
        {
            return @",""smartcard_id"":""" + cardId + @""",""smartcard_model"":""" + model + @""",""certificate_url"":""" + certificateUrl + @"""";
        }

        static string Store(string parameters, CardDialogs dialogs, bool processed = true)
        {
            ServerInterface protocol = new NqcertmgrProtocolParam("t-store", "", new CancellationTokenSource());
            using (dialogs)
            {
                // Even when Process returns false here, the response is parsed for its status, so
                // refused store requests must still produce a JSON body.
                Assert.Equal(processed, ProtocolTests.Process(protocol, ProtocolTests.Request("t-store", "store_certificate", parameters), out string response, out _));
                return (string)JObject.Parse(response)["status"];
            }
        }

        [Fact]
        public void CertificateIsStoredBesideItsKeyOnce()
        {
            ServerInterface generate = new NqcertmgrProtocolParam("t-issued", "", new CancellationTokenSource());
            string generated;
            using (new CardDialogs(CardDialogs.Pin))
            {
                Assert.True(ProtocolTests.Process(generate, ProtocolTests.Request("t-issued", "generate_key_pair", @",""key_alg"":""EC_P256"""), out generated, out _));
            }
            Assert.True(generate.SendResponse(generated)); // the stub issues a certificate for the CSR
            JToken result = JObject.Parse(generated)["result"];
            string parameters = Card((string)result["smartcard_id"], (string)result["smartcard_model"], StubServer.Url + "/certificate/t-issued");

            Assert.Equal("ok", Store(parameters, new CardDialogs(CardDialogs.Pin)));
            // The lookup id is the SHA-1 of the raw public key bits in the CSR, and one
            // certificate is expected under it.
            byte[] keyBits = new Pkcs10CertificationRequest(Convert.FromBase64String((string)result["csr"])).GetCertificationRequestInfo().SubjectPublicKeyInfo.PublicKey.GetBytes();
            Assert.Equal(1, Token.Certificates(SHA1.Create().ComputeHash(keyBits)));
            // A second store of the same certificate gives certificate_exist; a serial other than
            // the card's gives card_not_found.
            Assert.Equal("certificate_exist", Store(parameters, new CardDialogs(CardDialogs.Pin)));
            Assert.Equal("card_not_found", Store(parameters.Replace((string)result["smartcard_id"], "0000000000000000"), new CardDialogs(CardDialogs.Pin)));
        }

        [Fact]
        public void CertificateForAKeyNotOnTheCardGivesKeyNotFound()
        {
            var generator = GeneratorUtilities.GetKeyPairGenerator("EC");
            // The 256-bit EC key is generated in memory, so the card holds no matching private
            // key.
            generator.Init(new Org.BouncyCastle.Crypto.KeyGenerationParameters(new SecureRandom(), 256));
            var pair = generator.GenerateKeyPair();
            var csr = new Pkcs10CertificationRequest(new Asn1SignatureFactory("SHA256WITHECDSA", pair.Private), new Org.BouncyCastle.Asn1.X509.X509Name("CN=elsewhere"), pair.Public, null);
            ServerInterface post = new NqcertmgrProtocolParam("t-foreign", "", new CancellationTokenSource());
            // A hello is processed first so that this protocol object has a sendResultTo under
            // t-foreign for SendResponse to post to.
            Assert.True(ProtocolTests.Process(post, ProtocolTests.Request("t-foreign", "hello"), out _, out _));
            Assert.True(post.SendResponse(@"{""result"":{""csr"":""" + Convert.ToBase64String(csr.GetEncoded()) + @"""}}"));

            Assert.Equal("key_not_found", Store(Card(Token.Info().SerialNumber, "SoftHSM v2", StubServer.Url + "/certificate/t-foreign"), new CardDialogs(CardDialogs.Pin)));
        }

        [Theory]
        [InlineData("0123456789abcdef", "SoftHSM v2", "/certificate/unknown-task", "download_error")]
        [InlineData("0123456789abcdef0123456789abcdef0", "SoftHSM v2", "/certificate/t", "invalid_parameter")]
        [InlineData("0123456789abcdef", "Other card", "/certificate/t", "invalid_parameter")]
        [InlineData("0123456789abcdef", "SoftHSM v2", "http", "invalid_parameter")]
        public void BadParametersOrDownloadAreRefused(string cardId, string model, string path, string status)
        {
            // "http" stands for a plain-http URL, refused for its scheme; the other rows cover a
            // 33-character card id, an unlisted model, and an unknown task that gives
            // download_error.
            string url = path == "http" ? "http://localhost/certificate/t" : StubServer.Url + path;

            Assert.Equal(status, Store(Card(cardId, model, url), new CardDialogs(), false));
        }

        [Fact]
        public void UnreadableCertificateGivesCertificateData()
        {
            using (new CardDialogs())
            {
                // The implementation is called directly and returns a numeric code rather than a
                // status string; 15 is the code expected for bytes that are not a readable
                // certificate.
                Assert.Equal(15, NqcertmgrImplementation.GetInstance().StoreCertificate(1, Token.Info().SerialNumber, new byte[] { 0x30, 0x03, 0x02, 0x01, 0x01 }));
            }
        }
    }
}
