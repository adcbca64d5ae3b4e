namespace DesktopCardService
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tLog = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tLog
            // 
            this.tLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tLog.Location = new System.Drawing.Point(0, 0);
            this.tLog.Margin = new System.Windows.Forms.Padding(2);
            this.tLog.Multiline = true;
            this.tLog.Name = "tLog";
            this.tLog.ReadOnly = true;
            this.tLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tLog.Size = new System.Drawing.Size(584, 311);
            this.tLog.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 311);
            this.Controls.Add(this.tLog);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MainForm";
            this.FormClosed += MainForm_FormClosed;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tLog;
    }
}
