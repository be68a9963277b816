/*
 * Shows FormMain.FormMainTemp's version string in a centred label, with a single 确定 button that
 * closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace MusicSite
{
    /// <summary>
    /// About dialog. It shows the main window's version.
    /// </summary>
    public class about : Form
    {
        public about()
        {
            InitializeComponent();
            // Reads the static main window, so FormMain.FormMainTemp must be set, as Program.Main
            // does, before this dialog is built.
            label1.Text = FormMain.FormMainTemp.version;
        }
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region 窗体设计
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Button button1;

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
            this.label1 = new Label();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(12, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(236, 20);
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // button1
            // 
            this.button1.Location = new Point(92, 56);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // about
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(260, 91);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "about";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "关于";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
