/*
 * Shows trace text in a multiline box, appending from any thread through SetText, and keeps an
 * isTracing flag set by two radio buttons; it starts true, matching the Tracing button checked at
 * design time.
 */
using System;
using System.Windows.Forms;

namespace InformationTrace
{
    public partial class DebugForm : Form
    {
        public DebugForm()
        {
            InitializeComponent();
        }

        // 是否开启trace
        public bool isTracing = true;

        private void m_Button_CleanUp_Click(object sender, EventArgs e)
        {
            m_TextBox_DebugInfo.Text = "";
        }

        /// <summary>
        /// CheckedChanged also fires on the button losing selection, so only the newly checked
        /// button writes the flag.
        /// </summary>
        private void m_RadioButton_Tracing_CheckedChanged(object sender, EventArgs e)
        {
            if (m_RadioButton_Tracing.Checked)
            {
                isTracing = true;
            }
        }

        private void m_RadioButton_StopTracing_CheckedChanged(object sender, EventArgs e)
        {
            if (m_RadioButton_StopTracing.Checked)
            {
                isTracing = false;
            }
        }

        delegate void SetTextCallback(string text);

        public void SetText(string text)
        {
            // Off the UI thread, Invoke re-enters SetText there and blocks the caller until the
            // text is appended.
            if (this.m_TextBox_DebugInfo.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.m_TextBox_DebugInfo.Text += text;
            }
        }
    }
}
