using System.Drawing;
using System.Windows.Forms;

namespace ZenviNia.Forms
{
    public class SSIenumUI : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public SSIenumUI()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new System.Drawing.Point(12, 9);
            this.listBox1.Name = "listBox1";
            this.listBox1.ScrollAlwaysVisible = true;
            this.listBox1.Size = new System.Drawing.Size(311, 82);
            this.listBox1.TabIndex = 0;
            // 
            // SSIenumUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.listBox1);
            this.Name = "SSIenumUI";
            this.Size = new System.Drawing.Size(338, 107);
            this.ResumeLayout(false);
        }

        #endregion
        internal System.Windows.Forms.ListBox listBox1;
    }
}
