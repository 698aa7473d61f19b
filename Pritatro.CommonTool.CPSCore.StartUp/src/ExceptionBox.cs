/*
 * Dialog that shows an exception's ToString text, which includes the type, message and stack
 * trace, in a fixed-size label, and closes when OK is clicked or Enter is pressed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Pritatro.CommonTool.CPSCore.StartUp
{
	public class ExceptionBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblException;

        private System.ComponentModel.Container components = null;
        private Exception m_ExceptionThrown;

        public ExceptionBox(Exception e)
        {            
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            m_ExceptionThrown = e;
            lblException.Text = e.ToString();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates components, so in practice only the base form's
            // disposal runs here.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
            this.btnOK = new System.Windows.Forms.Button();
            this.lblException = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // btnOK
            //
            this.btnOK.Location = new System.Drawing.Point(440, 152);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // lblException
            //
            this.lblException.Location = new System.Drawing.Point(16, 8);
            this.lblException.Name = "lblException";
            this.lblException.Size = new System.Drawing.Size(336, 64);
            this.lblException.TabIndex = 1;
            this.lblException.Text = "label1";
            //
            // ExceptionBox
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(522, 183);
            this.Controls.Add(this.lblException);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExceptionBox";
            this.Text = "ExceptionBox";
            this.ResumeLayout(false);   

		}

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        
    }
}
