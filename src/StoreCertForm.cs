/*
 * A modal PIN prompt: the constructor stores the reader, card and certificate details, the Shown
 * handler puts them and localized captions into the labels, and the buttons end the dialog. OK
 * ends it only when the PIN length is within range, with DialogResult.OK and the typed text left
 * in pin. Cancel ends it with DialogResult.Cancel.
 */
using System;
using Net.Pkcs11Interop.Common;

namespace DesktopCardService
{
    public partial class StoreCertForm : System.Windows.Forms.Form
    {
        String rName;
        String cNr;
        int cType;
        int pMin;
        int pMax;
        String csn;
        String csubject;
        String cissuer;
        String cvalidity;
        /// <summary>
        /// When true, Shown opens a warning message box before focus moves to the PIN box.
        /// </summary>
        bool showBadPinMB;
        /// <summary>
        /// Token flags, tested only for CKF_USER_PIN_FINAL_TRY.
        /// </summary>
        UInt32 cFlags;

        /// <summary>
        /// Set only by bOk_Click after the length check, so it is still unset when the dialog is
        /// cancelled.
        /// </summary>
        public String pin;

        public StoreCertForm(String readerName, int cardType, String cardNr, int minPin, int maxPin, UInt32 flags, String certSN, String certSubject, String certIssuer, String certValidity, bool showMB)
        {
            InitializeComponent();
            
            rName = readerName;
            cType = cardType;
            // Card type 1 numbers are split into four groups of four, e.g. "1234567812345678"
            // gives "1234 5678 1234 5678". Characters past the sixteenth are dropped. A shorter or
            // null number makes Substring throw, and the catch keeps the value as given.
            if (cardType == 1)
            {
                try
                {
                    cNr = cardNr.Substring(0, 4) + " " + cardNr.Substring(4, 4) + " " + cardNr.Substring(8, 4) + " " + cardNr.Substring(12, 4);
                }
                catch
                {
                    cNr = cardNr;
                }
            }
            else
                cNr = cardNr;
            
            pMin = minPin;
            pMax = maxPin;
            
            cFlags = flags;

            csn = certSN;
            csubject = certSubject;
            cissuer = certIssuer;
            cvalidity = certValidity;

            showBadPinMB = showMB;
        }

        private void StoreCertForm_Shown(object sender, EventArgs e)
        {
            this.Icon = Properties.Resources.ccs;
            pbLogo.Image = Properties.Resources.ccs_logo2;

            this.Text = Lang.GetText(GT.fName);

            lTitle.Text = Lang.GetText(GT.nCertTitle);

            gbCardsData.Text = Lang.GetText(GT.nCardsData);
            llReaderName.Text = Lang.GetText(GT.nReaderName);
            lReaderName.Text = rName;
            llCardSN.Text = Lang.GetText(GT.nCardSN);
            lCardSN.Text = cNr;

            gbCertData.Text = Lang.GetText(GT.nCertData);
            llCertSubject.Text = Lang.GetText(GT.nCertSubject);
            lCertSubject.Text = csubject;
            llCertIssuer.Text = Lang.GetText(GT.nCertIssuer);
            lCertIssuer.Text = cissuer;
            llCertValidity.Text = Lang.GetText(GT.nCertValidity);
            lCertValidity.Text = cvalidity;
            llCertSN.Text = Lang.GetText(GT.nCertSN);
            lCertSN.Text = csn;

            lPINWarning.Text = Lang.GetText(GT.nPIN2Warn);
            // The final-try flag reveals the warning label, which the designer hides by default.
            if ((cFlags & CKF.CKF_USER_PIN_FINAL_TRY) != 0u) 
                lPINWarning.Show();
            lPIN.Text = Lang.GetText(GT.nPIN);
            lPINlen.Text = Lang.GetPINLen(pMin, pMax);

            lCardWarning.Text = Lang.GetText(GT.nCardWarning);

            bOk.Text = Lang.GetText(GT.nOk);
            bCancel.Text = Lang.GetText(GT.nCancel);

            if (showBadPinMB)
            {
                String m = Lang.GetText(GT.nWarnBadPIN);
                // The same flag adds a second paragraph to the message box text.
                if ((cFlags & CKF.CKF_USER_PIN_FINAL_TRY) != 0u)
                    m = m + "\n\n" + Lang.GetText(GT.nWarnBadPIN2);
                System.Windows.Forms.MessageBox.Show(m, Lang.GetText(GT.fName), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            // Focus is set after any message box closes, so typing goes straight into the PIN box.
            tPin.Focus();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // Both bounds are inclusive: with pMin 4 and pMax 8, "123" is rejected and "1234" is
            // accepted. On rejection the dialog stays open.
            if ((tPin.Text.Length < pMin) || (tPin.Text.Length > pMax))
            {
                System.Windows.Forms.MessageBox.Show(Lang.GetText(GT.nWarnPIN), Lang.GetText(GT.fName), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                tPin.Focus();
                return;
            }
            pin = tPin.Text;            
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
    }
}
