using System;

namespace DesktopCardService
{
    /// <summary>The card operations behind the protocol's commands.</summary>
    internal class NqcertmgrImplementation
    {
        static readonly NqcertmgrImplementation instance = new NqcertmgrImplementation();

        public static NqcertmgrImplementation GetInstance()
        {
            return instance;
        }

        /// <summary>The 1-based position of the model in the CardModels setting, 0 when absent.</summary>
        public static int GetCardTypeByModel(string model)
        {
            return Array.IndexOf(Config.CardModels.Split(';'), model) + 1;
        }

        public int GenerateKeyPair(int keyType, int keyLength, int kind, out string cardModel, out string cardId, out byte[] csr)
        {
            cardModel = null;
            cardId = null;
            csr = null;
            return 7;
        }

        public int StoreCertificate(int cardType, string cardId, byte[] certificate)
        {
            return 7;
        }
    }
}
