/*
 * Maps the GT text ids to the English strings used by the windows and dialogs. GetText looks an id
 * up in one table, and GetPINLen builds the PIN length hint from two numbers.
 */
using System.Collections.Generic;

namespace DesktopCardService
{
    /// <summary>Text ids of the dialogs; shared labels keep GenerateForm's numbers.</summary>
    internal static class GT
    {
        /// <summary>
        /// Each constant is a key in Lang's texts table, so the values must stay distinct: a
        /// duplicate key makes the dictionary initializer throw when Lang is first used.
        /// </summary>
        public const int fName = 0;
        public const int nOk = 8;
        public const int nCancel = 9;
        public const int nCardsData = 201;
        public const int nReaderName = 202;
        public const int nCardSN = 203;
        public const int nPIN2Warn = 207;
        public const int nPIN = 208;
        public const int nCardWarning = 209;
        public const int nWarnBadPIN = 210;
        public const int nWarnBadPIN2 = 211;
        public const int nWarnPIN = 220;
        public const int nCertTitle = 300;
        public const int nCertData = 301;
        public const int nCertSubject = 302;
        public const int nCertIssuer = 303;
        public const int nCertValidity = 304;
        public const int nCertSN = 305;
    }

    /// <summary>The program's texts (English).</summary>
    internal static class Lang
    {
        /// <summary>
        /// Built once, when Lang is first used. Entries with no GT constant are keyed by literal
        /// numbers.
        /// </summary>
        static readonly Dictionary<int, string> texts = new Dictionary<int, string>
        {
            { GT.fName, "Desktop Card Service" },
            { GT.nOk, "OK" },
            { GT.nCancel, "Cancel" },
            { 200, "Generate a key pair on the card" },
            { GT.nCardsData, "Card" },
            { GT.nReaderName, "Reader:" },
            { GT.nCardSN, "Card number:" },
            { 204, "Key" },
            { 205, "Algorithm:" },
            { 206, "Parameters:" },
            { GT.nPIN2Warn, "Last try: a wrong PIN locks the card." },
            { GT.nPIN, "PIN:" },
            { GT.nCardWarning, "Do not remove the card from the reader until the operation has finished." },
            { GT.nWarnBadPIN, "The PIN is wrong." },
            { GT.nWarnBadPIN2, "Only one try is left: another wrong PIN locks the card." },
            { GT.nWarnPIN, "The PIN's length is out of range." },
            { GT.nCertTitle, "Store the certificate on the card" },
            { GT.nCertData, "Certificate" },
            { GT.nCertSubject, "Subject:" },
            { GT.nCertIssuer, "Issuer:" },
            { GT.nCertValidity, "Valid:" },
            { GT.nCertSN, "Serial number:" },
        };

        /// <summary>
        /// An unknown id gives an empty string rather than an exception, so callers get a blank
        /// text.
        /// </summary>
        public static string GetText(int id)
        {
            // TryGetValue does one lookup and covers both the found and the missing case.
            return texts.TryGetValue(id, out string text) ? text : "";
        }

        /// <summary>The hint under the PIN box, e.g. "(4 - 8 characters)".</summary>
        public static string GetPINLen(int min, int max)
        {
            // The bounds are put in as given, with no check that min does not exceed max: min 6
            // and max 6 gives "(6 - 6 characters)".
            return "(" + min + " - " + max + " characters)";
        }
    }
}
