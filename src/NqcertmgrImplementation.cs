/*
 * Carries out the card work behind the protocol's commands through PKCS#11. GenerateKeyPair and
 * StoreCertificate each pass a callback to OnCard, which loads the configured library, picks a
 * token with FindCard and turns exceptions into the ERROR_ codes. Inside the callback a read-write
 * session is opened, and Login loops on a PIN dialog until the user logs in or cancels. Key
 * generation tags both halves of the pair with a CKA_ID from KeyId, and storing a certificate
 * recomputes that id from the certificate's public key to find the matching private key.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows.Forms;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.X509;

namespace DesktopCardService
{
    /// <summary>
    /// The card operations behind the protocol's commands, on the token of a supported model
    /// through the PKCS#11 library the settings name. The codes returned are those
    /// NqcertmgrProtocolParam.PkcsError2Status knows.
    /// </summary>
    internal class NqcertmgrImplementation
    {
        /// <summary>
        /// The values are not contiguous: 3, 8 and 13 are unused here. Changing a value changes the
        /// code the protocol layer receives.
        /// </summary>
        internal const int ERROR_OK = 0;
        internal const int ERROR_PKCS = 1;
        internal const int ERROR_CARD_NOT_FOUND = 2;
        internal const int ERROR_PIN_LOCKED = 4;
        internal const int ERROR_AUTH_FAILED = 5;
        internal const int ERROR_CARD_NOT_INITIALIZED = 6;
        internal const int ERROR_INTERNAL = 7;
        internal const int ERROR_KEY_NOT_FOUND = 9;
        internal const int ERROR_CERTIFICATE_EXIST = 10;
        internal const int ERROR_DEVICE = 11;
        internal const int ERROR_USER_CANCELLED = 12;
        internal const int ERROR_KEY_NOT_SUPPORTED = 14;
        internal const int ERROR_CERTIFICATE_DATA = 15;
        internal const int ERROR_DEVICE_MEMORY = 16;

        /// <summary>
        /// Key types as GenerateKeyPair takes them. Any other value makes it return
        /// ERROR_KEY_NOT_SUPPORTED.
        /// </summary>
        internal const int KEY_TYPE_RSA = 1;
        internal const int KEY_TYPE_EC = 2;

        /// <summary>
        /// One shared instance. Its only instance state is the factories object, which is reused by
        /// every operation.
        /// </summary>
        static readonly NqcertmgrImplementation instance = new NqcertmgrImplementation();
        readonly Pkcs11InteropFactories factories = new Pkcs11InteropFactories();

        public static NqcertmgrImplementation GetInstance()
        {
            return instance;
        }

        /// <summary>The 1-based position of the model in the CardModels setting, 0 when absent.</summary>
        public static int GetCardTypeByModel(string model)
        {
            // Example: with CardModels "A;B;C", model "B" is found at index 1 and returned as 2,
            // and an unknown model gives -1 + 1 = 0. Empty entries such as ";;" are dropped before
            // counting, so they don't shift positions. The match is exact and case-sensitive, and
            // an empty setting makes every model unsupported.
            return Array.IndexOf(Config.CardModels.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries), model) + 1;
        }

        /// <summary>
        /// Makes a signing key pair on the card (keyType 1: RSA of keyLength bits, 2: EC on
        /// P-256, P-384 or P-521) after asking for the PIN, and gives back a PKCS#10 request for
        /// it, signed on the card, with the card's model and serial number.
        /// </summary>
        public int GenerateKeyPair(int keyType, int keyLength, int kind, out string cardModel, out string cardId, out byte[] csr)
        {
            // The out values are cleared first so that every failure return leaves them null.
            cardModel = null;
            cardId = null;
            csr = null;
            DerObjectIdentifier curve = null;
            if (keyType == KEY_TYPE_EC)
            {
                // keyLength chooses the EC curve. Any other length leaves curve null, and the
                // check below rejects it.
                curve = keyLength == 256 ? SecObjectIdentifiers.SecP256r1
                      : keyLength == 384 ? SecObjectIdentifiers.SecP384r1
                      : keyLength == 521 ? SecObjectIdentifiers.SecP521r1
                      : null;
            }
            // RSA lengths are not checked here. The length goes to the token as CKA_MODULUS_BITS,
            // and a CKR_KEY_SIZE_RANGE from the token becomes ERROR_KEY_NOT_SUPPORTED through
            // Pkcs11Error.
            if (keyType != KEY_TYPE_RSA && curve == null)
            {
                return ERROR_KEY_NOT_SUPPORTED;
            }

            // Filled inside the callback, and copied to the out values only when OnCard reports
            // ERROR_OK.
            byte[] request = null;
            ITokenInfo card = null;
            // cardType 0 and no serial number: any initialised token of a supported model is
            // accepted.
            int status = OnCard(0, null, (slot, token) =>
            {
                using (ISession session = slot.OpenSession(SessionType.ReadWrite))
                {
                    int loggedIn = Login(slot, session, (flags, showMB) =>
                    {
                        using (var form = new GenerateForm(slot.GetSlotInfo().SlotDescription, GetCardTypeByModel(token.Model), token.SerialNumber, (int)token.MinPinLen, (int)token.MaxPinLen, flags, keyType, keyLength, showMB))
                        {
                            // Only an OK result hands back the typed PIN. Closing the dialog any
                            // other way returns null, which Login treats as cancel.
                            return form.ShowDialog() == DialogResult.OK ? form.pin : null;
                        }
                    });
                    if (loggedIn != ERROR_OK)
                    {
                        return loggedIn;
                    }

                    // Logged without a newline so that the timed "ok" below ends the same line,
                    // giving "generating key pair... ok (N ms)".
                    MainForm.mLog.Log(false, "generating key pair... ", false);
                    int startTime = Environment.TickCount;
                    SubjectPublicKeyInfo publicKey = GenerateOnCard(session, curve, keyLength, out IObjectHandle privateKey);
                    MainForm.mLog.Log(false, "ok", startTime, true);

                    // The subject holds only a CN set to the card's serial number, and the
                    // attribute set is empty.
                    var info = new CertificationRequestInfo(new X509Name("CN=" + token.SerialNumber), publicKey, new DerSet());
                    // SignatureAlgorithm and SignOnCard both branch on curve, so the declared
                    // algorithm matches how the bytes were signed. The signature covers the DER of
                    // the request info.
                    request = new CertificationRequest(info, SignatureAlgorithm(curve), new DerBitString(SignOnCard(session, privateKey, curve, info.GetDerEncoded()))).GetDerEncoded();
                    // Kept so that the model and serial number can be read once OnCard has
                    // returned.
                    card = token;
                    return ERROR_OK;
                }
            });
            if (status == ERROR_OK)
            {
                cardModel = card.Model;
                cardId = card.SerialNumber;
                csr = request;
            }
            return status;
        }

        /// <summary>
        /// Stores the certificate (DER) on the card of cardType whose serial number is cardId,
        /// beside the private key of its public key, after showing it and asking for the PIN.
        /// </summary>
        public int StoreCertificate(int cardType, string cardId, byte[] certificate)
        {
            // cardType and cardId narrow the search, so the certificate goes only to the card
            // named in the request.
            return OnCard(cardType, cardId, (slot, token) =>
            {
                X509Certificate cert;
                // Parsing comes before the session is opened and the PIN is asked for, so bad data
                // fails without a PIN prompt. A parser exception and a null result both become
                // ERROR_CERTIFICATE_DATA.
                try
                {
                    cert = new X509CertificateParser().ReadCertificate(certificate);
                }
                catch (Exception)
                {
                    cert = null;
                }
                if (cert == null)
                {
                    return ERROR_CERTIFICATE_DATA;
                }

                using (ISession session = slot.OpenSession(SessionType.ReadWrite))
                {
                    // Both ends are converted to local time, formatted as year-month-day and
                    // joined by " - ".
                    string validity = cert.NotBefore.ToLocalTime().ToString("yyyy-MM-dd") + " - " + cert.NotAfter.ToLocalTime().ToString("yyyy-MM-dd");
                    int loggedIn = Login(slot, session, (flags, showMB) =>
                    {
                        // The certificate's serial number is shown as upper-case hex, so 255
                        // appears as "FF".
                        using (var form = new StoreCertForm(slot.GetSlotInfo().SlotDescription, cardType, token.SerialNumber, (int)token.MinPinLen, (int)token.MaxPinLen, flags,
                                                            cert.SerialNumber.ToString(16).ToUpperInvariant(), cert.SubjectDN.ToString(), cert.IssuerDN.ToString(), validity, showMB))
                        {
                            return form.ShowDialog() == DialogResult.OK ? form.pin : null;
                        }
                    });
                    if (loggedIn != ERROR_OK)
                    {
                        return loggedIn;
                    }

                    var attributes = factories.ObjectAttributeFactory;
                    // Recomputed from the certificate's public key in the same way GenerateOnCard
                    // tagged the pair, so the match only succeeds for a key whose CKA_ID was set
                    // that way.
                    byte[] id = KeyId(cert.CertificateStructure.SubjectPublicKeyInfo);
                    // The search runs after login because PKCS#11 hides private objects from a
                    // session that is not logged in.
                    if (session.FindAllObjects(new List<IObjectAttribute> { attributes.Create(CKA.CKA_CLASS, CKO.CKO_PRIVATE_KEY), attributes.Create(CKA.CKA_ID, id) }).Count == 0)
                    {
                        return ERROR_KEY_NOT_FOUND;
                    }
                    // If a certificate is already stored under this id, the call stops here, so
                    // repeating a request adds no duplicate.
                    if (session.FindAllObjects(new List<IObjectAttribute> { attributes.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE), attributes.Create(CKA.CKA_ID, id) }).Count > 0)
                    {
                        return ERROR_CERTIFICATE_EXIST;
                    }
                    // CKA_TOKEN true makes the object persist on the card rather than last only
                    // for the session. The serial number is stored as a DER INTEGER encoding.
                    session.CreateObject(new List<IObjectAttribute>
                    {
                        attributes.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE),
                        attributes.Create(CKA.CKA_CERTIFICATE_TYPE, CKC.CKC_X_509),
                        attributes.Create(CKA.CKA_TOKEN, true),
                        attributes.Create(CKA.CKA_VALUE, certificate),
                        attributes.Create(CKA.CKA_SUBJECT, cert.SubjectDN.GetDerEncoded()),
                        attributes.Create(CKA.CKA_ISSUER, cert.IssuerDN.GetDerEncoded()),
                        attributes.Create(CKA.CKA_SERIAL_NUMBER, new DerInteger(cert.SerialNumber).GetDerEncoded()),
                        attributes.Create(CKA.CKA_ID, id),
                    });
                    return ERROR_OK;
                }
            });
        }

        /// <summary>
        /// Runs work on the first initialised card of a supported model (of cardType and with
        /// serial number cardId, where given); PKCS#11 failures become the protocol's codes.
        /// </summary>
        int OnCard(int cardType, string cardId, Func<ISlot, ITokenInfo, int> work)
        {
            // Everything is caught here, including library loading and the callback's own
            // exceptions, so callers always get a code rather than an exception.
            try
            {
                // The library is disposed when the callback returns, so the slot, token info and
                // session must not be used after work ends.
                using (IPkcs11Library library = LoadLibrary())
                {
                    ISlot slot = FindCard(library, cardType, cardId, out ITokenInfo token, out bool uninitialised);
                    if (slot == null)
                    {
                        // ERROR_CARD_NOT_INITIALIZED is returned only when no initialised match
                        // exists, because FindCard returns the first initialised one it meets.
                        return uninitialised ? ERROR_CARD_NOT_INITIALIZED : ERROR_CARD_NOT_FOUND;
                    }
                    return work(slot, token);
                }
            }
            catch (Pkcs11Exception ex)
            {
                // The message is logged before the code is chosen. A PKCS#11 failure keeps its CKR
                // value for mapping, and any other exception becomes ERROR_INTERNAL.
                MainForm.mLog.Log(true, ex.Message, true);
                return Pkcs11Error(ex.RV);
            }
            catch (Exception ex)
            {
                MainForm.mLog.Log(true, ex.Message, true);
                return ERROR_INTERNAL;
            }
        }

        IPkcs11Library LoadLibrary()
        {
            // The path comes from the Pkcs11Library setting. A failure to load or initialise
            // throws, and OnCard catches it.
            return factories.Pkcs11LibraryFactory.LoadPkcs11Library(factories, Config.Pkcs11Library, AppType.MultiThreaded);
        }

        /// <summary>
        /// The first initialised token of a supported model (of cardType and with serial number
        /// cardId, where given); uninitialised tells whether an uninitialised one was passed over.
        /// </summary>
        static ISlot FindCard(IPkcs11Library library, int cardType, string cardId, out ITokenInfo token, out bool uninitialised)
        {
            uninitialised = false;
            // Slots are visited in the order the library lists them.
            foreach (ISlot slot in library.GetSlotList(SlotsType.WithTokenPresent))
            {
                token = slot.GetTokenInfo();
                int type = GetCardTypeByModel(token.Model);
                // A model missing from CardModels is skipped even when cardType is 0. The serial
                // number is compared exactly.
                if (type == 0 || (cardType != 0 && type != cardType) || (cardId != null && token.SerialNumber != cardId))
                {
                    continue;
                }
                if (token.TokenFlags.TokenInitialized)
                {
                    return slot;
                }
                // Lets OnCard tell "no card" from "card found but not initialised". A later
                // initialised match still wins.
                uninitialised = true;
            }
            // Out parameters must be assigned on every path.
            token = null;
            return null;
        }

        /// <summary>
        /// Asks for the PIN with askPin(token flags, show the bad-PIN warning), which gives null
        /// on Cancel, and logs the user in; a wrong PIN asks again with the warning.
        /// </summary>
        static int Login(ISlot slot, ISession session, Func<uint, bool, string> askPin)
        {
            // Starts false and becomes true after the first wrong PIN, then stays true for every
            // later prompt.
            bool showMB = false;
            while (true)
            {
                // Token info is read again on each try, so the flags passed to the dialog reflect
                // the previous failed login.
                string pin = askPin((uint)slot.GetTokenInfo().TokenFlags.Flags, showMB);
                if (pin == null)
                {
                    return ERROR_USER_CANCELLED;
                }
                try
                {
                    // Only CKR_PIN_INCORRECT loops. Any other failure, such as CKR_PIN_LOCKED,
                    // propagates to OnCard and ends the operation with its mapped code.
                    session.Login(CKU.CKU_USER, pin);
                    return ERROR_OK;
                }
                catch (Pkcs11Exception ex) when (ex.RV == CKR.CKR_PIN_INCORRECT)
                {
                    MainForm.mLog.Log(true, "wrong PIN", true);
                    showMB = true;
                }
            }
        }

        /// <summary>
        /// Makes the pair (EC on curve, else RSA of keyLength bits) and gives both halves the
        /// SHA-1 of the public key's bits as CKA_ID, as a certificate for the key will have.
        /// </summary>
        SubjectPublicKeyInfo GenerateOnCard(ISession session, DerObjectIdentifier curve, int keyLength, out IObjectHandle privateKey)
        {
            var attributes = factories.ObjectAttributeFactory;
            // Both halves are token objects. The public key is marked for verifying, and the
            // private key is marked private, sensitive and for signing.
            var publicTemplate = new List<IObjectAttribute>
            {
                attributes.Create(CKA.CKA_TOKEN, true),
                attributes.Create(CKA.CKA_VERIFY, true),
            };
            var privateTemplate = new List<IObjectAttribute>
            {
                attributes.Create(CKA.CKA_TOKEN, true),
                attributes.Create(CKA.CKA_PRIVATE, true),
                attributes.Create(CKA.CKA_SENSITIVE, true),
                attributes.Create(CKA.CKA_SIGN, true),
            };
            SubjectPublicKeyInfo publicKey;
            IObjectHandle publicHandle;
            if (curve == null)
            {
                publicTemplate.Add(attributes.Create(CKA.CKA_MODULUS_BITS, (ulong)keyLength));
                // Public exponent 65537 as big-endian bytes.
                publicTemplate.Add(attributes.Create(CKA.CKA_PUBLIC_EXPONENT, new byte[] { 1, 0, 1 }));
                session.GenerateKeyPair(factories.MechanismFactory.Create(CKM.CKM_RSA_PKCS_KEY_PAIR_GEN), publicTemplate, privateTemplate, out publicHandle, out privateKey);
                // values follows the order of the requested list: modulus first, then exponent.
                // BigInteger(1, ...) reads each as an unsigned big-endian number.
                var values = session.GetAttributeValue(publicHandle, new List<CKA> { CKA.CKA_MODULUS, CKA.CKA_PUBLIC_EXPONENT });
                publicKey = new SubjectPublicKeyInfo(new AlgorithmIdentifier(PkcsObjectIdentifiers.RsaEncryption, DerNull.Instance),
                    new RsaPublicKeyStructure(new BigInteger(1, values[0].GetValueAsByteArray()), new BigInteger(1, values[1].GetValueAsByteArray())));
            }
            else
            {
                publicTemplate.Add(attributes.Create(CKA.CKA_EC_PARAMS, curve.GetDerEncoded()));
                session.GenerateKeyPair(factories.MechanismFactory.Create(CKM.CKM_EC_KEY_PAIR_GEN), publicTemplate, privateTemplate, out publicHandle, out privateKey);
                // The token returns the point wrapped in a DER OCTET STRING. GetInstance unwraps
                // it, so the key info holds the raw point bytes.
                byte[] point = session.GetAttributeValue(publicHandle, new List<CKA> { CKA.CKA_EC_POINT })[0].GetValueAsByteArray();
                publicKey = new SubjectPublicKeyInfo(new AlgorithmIdentifier(X9ObjectIdentifiers.IdECPublicKey, curve), Asn1OctetString.GetInstance(point).GetOctets());
            }

            // The id can only be set after generation, because it is derived from the public key
            // the token has just made.
            var id = new List<IObjectAttribute> { attributes.Create(CKA.CKA_ID, KeyId(publicKey)) };
            session.SetAttributeValue(publicHandle, id);
            session.SetAttributeValue(privateKey, id);
            return publicKey;
        }

        /// <summary>The CKA_ID of a key pair: the SHA-1 of the public key's bits.</summary>
        static byte[] KeyId(SubjectPublicKeyInfo publicKey)
        {
            // The hash covers the bit string's contents: for RSA that is the DER of modulus and
            // exponent, for EC the point bytes. StoreCertificate depends on getting the same
            // 20-byte result from a certificate.
            using (var sha1 = SHA1.Create())
            {
                return sha1.ComputeHash(publicKey.PublicKey.GetBytes());
            }
        }

        static AlgorithmIdentifier SignatureAlgorithm(DerObjectIdentifier curve)
        {
            // The RSA identifier carries a NULL parameter, while the ECDSA one has no parameters.
            return curve == null ? new AlgorithmIdentifier(PkcsObjectIdentifiers.Sha256WithRsaEncryption, DerNull.Instance)
                                 : new AlgorithmIdentifier(X9ObjectIdentifiers.ECDsaWithSha256);
        }

        /// <summary>SHA256withRSA, or ECDSA over the SHA-256 digest with r|s given back as the DER sequence.</summary>
        byte[] SignOnCard(ISession session, IObjectHandle privateKey, DerObjectIdentifier curve, byte[] data)
        {
            if (curve == null)
            {
                // CKM_SHA256_RSA_PKCS hashes on the card, so the full DER data is passed in.
                return session.Sign(factories.MechanismFactory.Create(CKM.CKM_SHA256_RSA_PKCS), privateKey, data);
            }
            byte[] digest;
            using (var sha256 = SHA256.Create())
            {
                // CKM_ECDSA signs a ready digest, so the SHA-256 hash is computed here first.
                digest = sha256.ComputeHash(data);
            }
            byte[] rs = session.Sign(factories.MechanismFactory.Create(CKM.CKM_ECDSA), privateKey, digest);
            // The token returns r and s as two equal halves: on P-256, 64 bytes split into 32 +
            // 32. Each half is read as unsigned and re-encoded as a DER INTEGER.
            int half = rs.Length / 2;
            return new DerSequence(new DerInteger(new BigInteger(1, rs, 0, half)), new DerInteger(new BigInteger(1, rs, half, half))).GetDerEncoded();
        }

        static int Pkcs11Error(CKR rv)
        {
            // Any CKR not listed becomes ERROR_PKCS. CKR_PIN_INCORRECT never comes here from
            // Login, which catches it itself.
            switch (rv)
            {
                case CKR.CKR_PIN_LOCKED:
                    return ERROR_PIN_LOCKED;
                case CKR.CKR_DEVICE_MEMORY:
                    return ERROR_DEVICE_MEMORY;
                case CKR.CKR_DEVICE_ERROR:
                case CKR.CKR_DEVICE_REMOVED:
                case CKR.CKR_TOKEN_NOT_PRESENT:
                    return ERROR_DEVICE;
                case CKR.CKR_MECHANISM_INVALID:
                case CKR.CKR_KEY_SIZE_RANGE:
                case CKR.CKR_DOMAIN_PARAMS_INVALID:
                    return ERROR_KEY_NOT_SUPPORTED;
                case CKR.CKR_FUNCTION_CANCELED:
                    return ERROR_USER_CANCELLED;
                default:
                    return ERROR_PKCS;
            }
        }
    }
}
