using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;

namespace DesktopCardService.Tests
{
    /// <summary>
    /// Answers the card dialogs as a user would: types the next PIN into the open GenerateForm
    /// or StoreCertForm and clicks OK (Cancel once the PINs run out), and closes the message
    /// boxes they open, counting them.
    /// </summary>
    sealed class CardDialogs : IDisposable
    {
        /// <summary>The user PIN the README's softhsm2-util command gives the token.</summary>
        public const string Pin = "1234";

        readonly Queue<string> pins;
        readonly System.Threading.Timer timer;
        Form lastFilled;
        int lastFilledTime;
        public int MessageBoxes;
        public readonly List<Form> Dialogs = new List<Form>();

        public CardDialogs(params string[] typedPins)
        {
            pins = new Queue<string>(typedPins);
            timer = new System.Threading.Timer(Tick, null, 300, 300);
        }

        void Tick(object state)
        {
            lock (this)
            {
                List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                Form messageBox = open.FirstOrDefault(f => !(f is GenerateForm || f is StoreCertForm || f is MainForm));
                if (messageBox != null)
                {
                    MessageBoxes++;
                    messageBox.BeginInvoke((Action)messageBox.Close);
                    return;
                }
                Form dialog = open.FirstOrDefault(f => f is GenerateForm || f is StoreCertForm);
                if (dialog == null || (dialog == lastFilled && Environment.TickCount - lastFilledTime < 1500))
                {
                    return;
                }
                if (!Dialogs.Contains(dialog))
                {
                    // seen once before it is filled, so that a warning it opens when shown comes first
                    Dialogs.Add(dialog);
                    return;
                }
                lastFilled = dialog;
                lastFilledTime = Environment.TickCount;
                string pin = pins.Count > 0 ? pins.Dequeue() : null;
                dialog.BeginInvoke((Action)(() =>
                {
                    if (pin != null)
                    {
                        dialog.Controls.Find("tPin", true)[0].Text = pin;
                    }
                    dialog.BeginInvoke((Action)((Button)dialog.Controls.Find(pin != null ? "bOk" : "bCancel", true)[0]).PerformClick);
                }));
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    /// <summary>Reads the token, the card's stand-in, through the same PKCS#11 library.</summary>
    static class Token
    {
        static readonly Pkcs11InteropFactories factories = new Pkcs11InteropFactories();

        public static ITokenInfo Info()
        {
            using (IPkcs11Library library = factories.Pkcs11LibraryFactory.LoadPkcs11Library(factories, Config.Pkcs11Library, AppType.MultiThreaded))
            {
                return library.GetSlotList(SlotsType.WithTokenPresent).Select(s => s.GetTokenInfo()).First(t => t.TokenFlags.TokenInitialized);
            }
        }

        /// <summary>How many certificates with that CKA_ID the token holds.</summary>
        public static int Certificates(byte[] id)
        {
            using (IPkcs11Library library = factories.Pkcs11LibraryFactory.LoadPkcs11Library(factories, Config.Pkcs11Library, AppType.MultiThreaded))
            using (ISession session = library.GetSlotList(SlotsType.WithTokenPresent).First(s => s.GetTokenInfo().TokenFlags.TokenInitialized).OpenSession(SessionType.ReadOnly))
            {
                var attributes = factories.ObjectAttributeFactory;
                return session.FindAllObjects(new List<IObjectAttribute> { attributes.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE), attributes.Create(CKA.CKA_ID, id) }).Count;
            }
        }
    }
}
