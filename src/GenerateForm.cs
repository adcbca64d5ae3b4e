/*
 * Shows a modal PIN prompt with the reader name, a formatted card number and the key algorithm and
 * size, and returns the entered PIN through the public pin field. The constructor only stores its
 * arguments. The Shown handler fills every localized text and raises the PIN warnings. The two
 * button handlers set DialogResult and close the form.
 */
using System;
using System.Windows.Forms;
using Net.Pkcs11Interop.Common;

namespace DesktopCardService
{
    public partial class GenerateForm : Form
    {
        string rName;
        string cNr;
        int cType;
        int pMin;
        int pMax;
        int kAlg;
        int kLen;
        uint cFlags;
        bool showBadPinMB;
        public string pin;

        public GenerateForm(string readerName, int cardType, string cardNr, int minPin, int maxPin, uint flags, int keyAlg, int keyLen, bool showMB)
        {
            InitializeComponent();
            rName = readerName;
            cType = cardType;
            if (cardType == 1)
            {
                try
                {
                    // For card type 1 the number is split into four groups of four, e.g.
                    // "1234567812345678" becomes "1234 5678 1234 5678"; characters past the
                    // sixteenth are dropped.
                    cNr = cardNr.Substring(0, 4) + " " + cardNr.Substring(4, 4) + " " + cardNr.Substring(8, 4) + " " + cardNr.Substring(12, 4);
                }
                catch
                {
                    // A number shorter than 16 characters makes Substring throw, so it is shown
                    // unformatted.
                    cNr = cardNr;
                }
            }
            else
            {
                cNr = cardNr;
            }
            pMin = minPin;
            pMax = maxPin;
            cFlags = flags;
            kAlg = keyAlg;
            kLen = keyLen;
            showBadPinMB = showMB;
        }

        /// <summary>
        /// An unrecognized algorithm gives an empty label rather than an error.
        /// </summary>
        private string getAlgText(int alg)
        {
            switch (alg)
            {
                case NqcertmgrImplementation.KEY_TYPE_RSA: return "RSA";
                case NqcertmgrImplementation.KEY_TYPE_EC: return "ECC";
                default: return "";
            }
        }

        private string getAlgParam(int alg, int len)
        {
            switch (alg)
            {
                case NqcertmgrImplementation.KEY_TYPE_RSA: return len.ToString();
                // EC key lengths get a "P" prefix, e.g. 256 becomes "P256".
                case NqcertmgrImplementation.KEY_TYPE_EC: return "P" + len.ToString();
                default: return "";
            }
        }

        /// <summary>
        /// Labels are filled here, after InitializeComponent has set their placeholder texts. The
        /// optional message box appears once the form is visible, and the PIN box gets focus only
        /// after it is dismissed.
        /// </summary>
        private void GenerateForm_Shown(object sender, EventArgs e)
        {
            Icon = Properties.Resources.ccs;
            pbLogo.Image = Properties.Resources.ccs_logo2;
            Text = Lang.GetText(GT.fName);
            lTitle.Text = Lang.GetText(200);
            gbCardsData.Text = Lang.GetText(GT.nCardsData);
            llReaderName.Text = Lang.GetText(GT.nReaderName);
            lReaderName.Text = rName;
            llCardSN.Text = Lang.GetText(GT.nCardSN);
            lCardSN.Text = cNr;
            gbKeyData.Text = Lang.GetText(204);
            llKeyAlg.Text = Lang.GetText(205);
            lKeyAlg.Text = getAlgText(kAlg);
            llKeyParam.Text = Lang.GetText(206);
            lKeyParam.Text = getAlgParam(kAlg, kLen);
            lPINWarning.Text = Lang.GetText(GT.nPIN2Warn);
            // The same flag also adds a second paragraph to the message box below.
            if ((cFlags & CKF.CKF_USER_PIN_FINAL_TRY) > 0)
            {
                lPINWarning.Show();
            }
            lPIN.Text = Lang.GetText(GT.nPIN);
            lPINlen.Text = Lang.GetPINLen(pMin, pMax);
            lCardWarning.Text = Lang.GetText(GT.nCardWarning);
            bOk.Text = Lang.GetText(GT.nOk);
            bCancel.Text = Lang.GetText(GT.nCancel);
            if (showBadPinMB)
            {
                string message = Lang.GetText(GT.nWarnBadPIN);
                if ((cFlags & CKF.CKF_USER_PIN_FINAL_TRY) > 0)
                {
                    message = message + "\n\n" + Lang.GetText(GT.nWarnBadPIN2);
                }
                MessageBox.Show(message, Lang.GetText(GT.fName), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            tPin.Focus();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // Both bounds are inclusive: with pMin 4 and pMax 8, a 3- or 9-character PIN is
            // rejected, and the dialog stays open with pin unchanged.
            if (tPin.Text.Length < pMin || tPin.Text.Length > pMax)
            {
                MessageBox.Show(Lang.GetText(GT.nWarnPIN), Lang.GetText(GT.fName), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tPin.Focus();
                return;
            }
            // pin is only assigned on this path, so after Cancel it keeps whatever value it had
            // before.
            pin = tPin.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
