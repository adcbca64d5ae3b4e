namespace DesktopCardService
{
    partial class StoreCertForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lCardWarning = new System.Windows.Forms.Label();
            this.lPIN = new System.Windows.Forms.Label();
            this.lPINWarning = new System.Windows.Forms.Label();
            this.llCertIssuer = new System.Windows.Forms.Label();
            this.lCertSubject = new System.Windows.Forms.Label();
            this.llCertSubject = new System.Windows.Forms.Label();
            this.lCardSN = new System.Windows.Forms.Label();
            this.llCardSN = new System.Windows.Forms.Label();
            this.lReaderName = new System.Windows.Forms.Label();
            this.lCertIssuer = new System.Windows.Forms.Label();
            this.llReaderName = new System.Windows.Forms.Label();
            this.lPINlen = new System.Windows.Forms.Label();
            this.gbCertData = new System.Windows.Forms.GroupBox();
            this.lCertSN = new System.Windows.Forms.Label();
            this.lCertValidity = new System.Windows.Forms.Label();
            this.llCertSN = new System.Windows.Forms.Label();
            this.llCertValidity = new System.Windows.Forms.Label();
            this.gbCardsData = new System.Windows.Forms.GroupBox();
            this.lTitle = new System.Windows.Forms.Label();
            this.bOk = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.tPin = new System.Windows.Forms.TextBox();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.gbCertData.SuspendLayout();
            this.gbCardsData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // lCardWarning
            // 
            this.lCardWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lCardWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lCardWarning.Location = new System.Drawing.Point(9, 444);
            this.lCardWarning.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lCardWarning.Name = "lCardWarning";
            this.lCardWarning.Size = new System.Drawing.Size(372, 20);
            this.lCardWarning.TabIndex = 118;
            this.lCardWarning.Text = "lCardWarning";
            this.lCardWarning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lPIN
            // 
            this.lPIN.AutoSize = true;
            this.lPIN.Location = new System.Drawing.Point(57, 405);
            this.lPIN.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lPIN.Name = "lPIN";
            this.lPIN.Size = new System.Drawing.Size(27, 13);
            this.lPIN.TabIndex = 116;
            this.lPIN.Text = "lPIN";
            // 
            // lPINWarning
            // 
            this.lPINWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lPINWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lPINWarning.Location = new System.Drawing.Point(9, 362);
            this.lPINWarning.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lPINWarning.Name = "lPINWarning";
            this.lPINWarning.Size = new System.Drawing.Size(372, 35);
            this.lPINWarning.TabIndex = 115;
            this.lPINWarning.Text = "lPINWarning";
            this.lPINWarning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lPINWarning.Visible = false;
            // 
            // llCertIssuer
            // 
            this.llCertIssuer.AutoSize = true;
            this.llCertIssuer.Location = new System.Drawing.Point(15, 45);
            this.llCertIssuer.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.llCertIssuer.Name = "llCertIssuer";
            this.llCertIssuer.Size = new System.Drawing.Size(58, 13);
            this.llCertIssuer.TabIndex = 2;
            this.llCertIssuer.Text = "llCertIssuer";
            // 
            // lCertSubject
            // 
            this.lCertSubject.AutoSize = true;
            this.lCertSubject.Location = new System.Drawing.Point(118, 23);
            this.lCertSubject.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lCertSubject.Name = "lCertSubject";
            this.lCertSubject.Size = new System.Drawing.Size(64, 13);
            this.lCertSubject.TabIndex = 1;
            this.lCertSubject.Text = "lCertSubject";
            // 
            // llCertSubject
            // 
            this.llCertSubject.AutoSize = true;
            this.llCertSubject.Location = new System.Drawing.Point(15, 23);
            this.llCertSubject.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.llCertSubject.Name = "llCertSubject";
            this.llCertSubject.Size = new System.Drawing.Size(66, 13);
            this.llCertSubject.TabIndex = 0;
            this.llCertSubject.Text = "llCertSubject";
            // 
            // lCardSN
            // 
            this.lCardSN.AutoSize = true;
            this.lCardSN.Location = new System.Drawing.Point(118, 45);
            this.lCardSN.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lCardSN.Name = "lCardSN";
            this.lCardSN.Size = new System.Drawing.Size(46, 13);
            this.lCardSN.TabIndex = 3;
            this.lCardSN.Text = "lCardSN";
            // 
            // llCardSN
            // 
            this.llCardSN.AutoSize = true;
            this.llCardSN.Location = new System.Drawing.Point(15, 45);
            this.llCardSN.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.llCardSN.Name = "llCardSN";
            this.llCardSN.Size = new System.Drawing.Size(48, 13);
            this.llCardSN.TabIndex = 2;
            this.llCardSN.Text = "llCardSN";
            // 
            // lReaderName
            // 
            this.lReaderName.AutoSize = true;
            this.lReaderName.Location = new System.Drawing.Point(118, 23);
            this.lReaderName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lReaderName.Name = "lReaderName";
            this.lReaderName.Size = new System.Drawing.Size(72, 13);
            this.lReaderName.TabIndex = 1;
            this.lReaderName.Text = "lReaderName";
            // 
            // lCertIssuer
            // 
            this.lCertIssuer.AutoSize = true;
            this.lCertIssuer.Location = new System.Drawing.Point(118, 45);
            this.lCertIssuer.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lCertIssuer.Name = "lCertIssuer";
            this.lCertIssuer.Size = new System.Drawing.Size(56, 13);
            this.lCertIssuer.TabIndex = 3;
            this.lCertIssuer.Text = "lCertIssuer";
            // 
            // llReaderName
            // 
            this.llReaderName.AutoSize = true;
            this.llReaderName.Location = new System.Drawing.Point(15, 23);
            this.llReaderName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.llReaderName.Name = "llReaderName";
            this.llReaderName.Size = new System.Drawing.Size(74, 13);
            this.llReaderName.TabIndex = 0;
            this.llReaderName.Text = "llReaderName";
            // 
            // lPINlen
            // 
            this.lPINlen.AutoSize = true;
            this.lPINlen.Location = new System.Drawing.Point(197, 422);
            this.lPINlen.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lPINlen.Name = "lPINlen";
            this.lPINlen.Size = new System.Drawing.Size(41, 13);
            this.lPINlen.TabIndex = 117;
            this.lPINlen.Text = "lPINlen";
            // 
            // gbCertData
            // 
            this.gbCertData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCertData.Controls.Add(this.lCertSN);
            this.gbCertData.Controls.Add(this.lCertValidity);
            this.gbCertData.Controls.Add(this.llCertSN);
            this.gbCertData.Controls.Add(this.llCertValidity);
            this.gbCertData.Controls.Add(this.lCertIssuer);
            this.gbCertData.Controls.Add(this.llCertIssuer);
            this.gbCertData.Controls.Add(this.lCertSubject);
            this.gbCertData.Controls.Add(this.llCertSubject);
            this.gbCertData.Location = new System.Drawing.Point(11, 245);
            this.gbCertData.Margin = new System.Windows.Forms.Padding(2);
            this.gbCertData.Name = "gbCertData";
            this.gbCertData.Padding = new System.Windows.Forms.Padding(2);
            this.gbCertData.Size = new System.Drawing.Size(374, 115);
            this.gbCertData.TabIndex = 114;
            this.gbCertData.TabStop = false;
            this.gbCertData.Text = "gbCertData";
            // 
            // lCertSN
            // 
            this.lCertSN.AutoSize = true;
            this.lCertSN.Location = new System.Drawing.Point(118, 89);
            this.lCertSN.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lCertSN.Name = "lCertSN";
            this.lCertSN.Size = new System.Drawing.Size(43, 13);
            this.lCertSN.TabIndex = 7;
            this.lCertSN.Text = "lCertSN";
            // 
            // lCertValidity
            // 
            this.lCertValidity.AutoSize = true;
            this.lCertValidity.Location = new System.Drawing.Point(118, 67);
            this.lCertValidity.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lCertValidity.Name = "lCertValidity";
            this.lCertValidity.Size = new System.Drawing.Size(61, 13);
            this.lCertValidity.TabIndex = 6;
            this.lCertValidity.Text = "lCertValidity";
            // 
            // llCertSN
            // 
            this.llCertSN.AutoSize = true;
            this.llCertSN.Location = new System.Drawing.Point(15, 89);
            this.llCertSN.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.llCertSN.Name = "llCertSN";
            this.llCertSN.Size = new System.Drawing.Size(45, 13);
            this.llCertSN.TabIndex = 5;
            this.llCertSN.Text = "llCertSN";
            // 
            // llCertValidity
            // 
            this.llCertValidity.AutoSize = true;
            this.llCertValidity.Location = new System.Drawing.Point(15, 67);
            this.llCertValidity.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.llCertValidity.Name = "llCertValidity";
            this.llCertValidity.Size = new System.Drawing.Size(63, 13);
            this.llCertValidity.TabIndex = 4;
            this.llCertValidity.Text = "llCertValidity";
            // 
            // gbCardsData
            // 
            this.gbCardsData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCardsData.Controls.Add(this.lCardSN);
            this.gbCardsData.Controls.Add(this.llCardSN);
            this.gbCardsData.Controls.Add(this.lReaderName);
            this.gbCardsData.Controls.Add(this.llReaderName);
            this.gbCardsData.Location = new System.Drawing.Point(11, 172);
            this.gbCardsData.Margin = new System.Windows.Forms.Padding(2);
            this.gbCardsData.Name = "gbCardsData";
            this.gbCardsData.Padding = new System.Windows.Forms.Padding(2);
            this.gbCardsData.Size = new System.Drawing.Size(374, 68);
            this.gbCardsData.TabIndex = 113;
            this.gbCardsData.TabStop = false;
            this.gbCardsData.Text = "gbCardsData";
            // 
            // lTitle
            // 
            this.lTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lTitle.Location = new System.Drawing.Point(8, 141);
            this.lTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lTitle.Name = "lTitle";
            this.lTitle.Size = new System.Drawing.Size(374, 19);
            this.lTitle.TabIndex = 112;
            this.lTitle.Text = "lTitle";
            this.lTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bOk
            // 
            this.bOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOk.Location = new System.Drawing.Point(234, 479);
            this.bOk.Margin = new System.Windows.Forms.Padding(2);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(70, 22);
            this.bOk.TabIndex = 110;
            this.bOk.Text = "bOk";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.Location = new System.Drawing.Point(315, 479);
            this.bCancel.Margin = new System.Windows.Forms.Padding(2);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(70, 22);
            this.bCancel.TabIndex = 111;
            this.bCancel.Text = "bCancel";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // tPin
            // 
            this.tPin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tPin.Location = new System.Drawing.Point(191, 402);
            this.tPin.Margin = new System.Windows.Forms.Padding(2);
            this.tPin.Name = "tPin";
            this.tPin.PasswordChar = '*';
            this.tPin.Size = new System.Drawing.Size(114, 20);
            this.tPin.TabIndex = 109;
            // 
            // pbLogo
            // 
            this.pbLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbLogo.InitialImage = null;
            this.pbLogo.Location = new System.Drawing.Point(29, 9);
            this.pbLogo.Margin = new System.Windows.Forms.Padding(2);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(333, 117);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLogo.TabIndex = 108;
            this.pbLogo.TabStop = false;
            // 
            // StoreCertForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 514);
            this.Controls.Add(this.lCardWarning);
            this.Controls.Add(this.lPIN);
            this.Controls.Add(this.lPINWarning);
            this.Controls.Add(this.lPINlen);
            this.Controls.Add(this.gbCertData);
            this.Controls.Add(this.gbCardsData);
            this.Controls.Add(this.lTitle);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.tPin);
            this.Controls.Add(this.pbLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StoreCertForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StoreCertForm";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.StoreCertForm_Shown);
            this.gbCertData.ResumeLayout(false);
            this.gbCertData.PerformLayout();
            this.gbCardsData.ResumeLayout(false);
            this.gbCardsData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lCardWarning;
        private System.Windows.Forms.Label lPIN;
        private System.Windows.Forms.Label lPINWarning;
        private System.Windows.Forms.Label llCertIssuer;
        private System.Windows.Forms.Label lCertSubject;
        private System.Windows.Forms.Label llCertSubject;
        private System.Windows.Forms.Label lCardSN;
        private System.Windows.Forms.Label llCardSN;
        private System.Windows.Forms.Label lReaderName;
        private System.Windows.Forms.Label lCertIssuer;
        private System.Windows.Forms.Label llReaderName;
        private System.Windows.Forms.Label lPINlen;
        private System.Windows.Forms.GroupBox gbCertData;
        private System.Windows.Forms.GroupBox gbCardsData;
        private System.Windows.Forms.Label lTitle;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.TextBox tPin;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Label llCertSN;
        private System.Windows.Forms.Label llCertValidity;
        private System.Windows.Forms.Label lCertValidity;
        private System.Windows.Forms.Label lCertSN;
    }
}
