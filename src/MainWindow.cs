/*
 * Binds the language list to the drop-down and turns the text box contents into an MP3 file at a
 * path the user picks. The click handler asks for the path first, then gets a token from
 * GetAccessToken, which reuses the token and expiry held in AppHelper.accessTokenInfo until that
 * time passes. The outcome, or the failure text the request leaves in
 * AppHelper.AliYunTTSRequestFailer, is shown in a message box.
 */
using System;
using System.Windows.Forms;
using Easy_Audio_to_Text_Converter.Helper;
using Easy_Audio_to_Text_Converter.Model;

namespace Easy_Audio_to_Text_Converter
{
    public partial class MainWindow : Form
    {
        public MainWindow()
        {
            InitializeComponent();
            // Each bound item then shows its Name, and SelectedValue yields its Code.
            comboBoxLanguage.DisplayMember = "Name";
            comboBoxLanguage.ValueMember = "Code";
            comboBoxLanguage.DataSource = GoogleLanguage.GetAll;
        }

        /// <summary>
        /// The kept token while its expiry lies ahead, else a new one from the service; empty when
        /// the service refused it.
        /// </summary>
        internal static string GetAccessToken()
        {
            long expireTime;
            // TryParse fails on the null expiry left when no token file existed, so the first call
            // asks the service; an expiry of 0, as the tests set, also forces a new request.
            if (long.TryParse(AppHelper.accessTokenInfo[1], out expireTime) && expireTime > DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                return AppHelper.accessTokenInfo[0];
            AliSpeechModel model = new AliSpeechModel();
            model.ACCESSKEYID = AppHelper.AliYunAccessKeyId;
            model.ACCESSSECRETKEY = AppHelper.AliYunAccessKeySecret;
            return AliSpeechApi.ProcessGETAliTokenRequest(new AliSpeedToken(model).CreateAccessToken());
        }

        private void buttonToSpeech_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "MP3|*.mp3";
            dialog.DefaultExt = "mp3";
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;
            string token = GetAccessToken();
            // An empty token ends the click without sending the text.
            if (token == "")
                return;
            if (AliSpeechApi.processGETRequest(textBoxText.Text, dialog.FileName, "mp3", 16000, token, AppHelper.AliYunAppKey))
                MessageBox.Show("Saved: " + dialog.FileName, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(AppHelper.AliYunTTSRequestFailer, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
