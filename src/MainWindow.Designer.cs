namespace Easy_Audio_to_Text_Converter
{
    partial class MainWindow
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
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.buttonToSpeech = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBoxLanguage
            // 
            this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.Location = new System.Drawing.Point(12, 12);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.Size = new System.Drawing.Size(300, 21);
            // 
            // textBoxText
            // 
            this.textBoxText.Location = new System.Drawing.Point(12, 44);
            this.textBoxText.Multiline = true;
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxText.Size = new System.Drawing.Size(460, 200);
            // 
            // buttonToSpeech
            // 
            this.buttonToSpeech.Location = new System.Drawing.Point(352, 256);
            this.buttonToSpeech.Name = "buttonToSpeech";
            this.buttonToSpeech.Size = new System.Drawing.Size(120, 28);
            this.buttonToSpeech.Text = "Text to speech";
            this.buttonToSpeech.Click += new System.EventHandler(this.buttonToSpeech_Click);
            // 
            // MainWindow
            // 
            this.ClientSize = new System.Drawing.Size(484, 296);
            this.Controls.Add(this.comboBoxLanguage);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.buttonToSpeech);
            this.Name = "MainWindow";
            this.Text = "Easy Audio to Text Converter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal System.Windows.Forms.ComboBox comboBoxLanguage;
        internal System.Windows.Forms.TextBox textBoxText;
        private System.Windows.Forms.Button buttonToSpeech;
    }
}
