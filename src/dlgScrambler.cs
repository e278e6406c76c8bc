/*
 * Drives a dialog that encrypts the text in the first box, or decrypts it when the unscramble box
 * is ticked, and shows the result in the second box. ShowTextScrambler sets up, places and shows
 * the form; closing the form calls gForms.LocateMeSave. The character-encryption tick selects the
 * gCharEncrypt routines instead of gText's.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using BaseCode6.My;

namespace BaseCode6
{
	partial class dlgScrambler : baseDlg
	{
		public dlgScrambler() : base()
		{
			FormClosing += dlgScrambler_FormClosing;

			// This call is required by the designer.
			InitializeComponent();
		}

		internal void ShowTextScrambler()
		{
			try
			{
				_myName = "TextScrambler.";
				_allowEnterToCloseForm = false;
				_backcolorDark = gPrefs.PrefFormBackColor;
				FormBorderStyle = FormBorderStyle.FixedSingle;
				Form frmTemp = this;
				gForms.LocateMe(ref frmTemp, true, "", false, false);
				Show();
			}
			catch (Exception ex)
			{
				gLogs.WriteErrorLog("ShowTextDecrypter" + Environment.NewLine + ex.Message + Environment.NewLine + ex.ToString(), true.ToString(), false);
			}
		}

		private void dlgScrambler_FormClosing(object sender, FormClosingEventArgs e)
		{
			Form frmTemp = this;
			// Paired with the LocateMe call in ShowTextScrambler.
			gForms.LocateMeSave(ref frmTemp, "");
		}

		private void btnChange_Click(System.Object sender, System.EventArgs e)
		{
			string tmpStr = TextBox1.Text;
			try
			{
				// Empty input leaves the output box and the clipboard untouched.
				if (tmpStr.Length <= 0)
					return;

				if (chkOpt.Checked == true)
				{
					// Character encryption wins when both method boxes are ticked; bit flip alone
					// only beeps and returns.
					if (chkChar.Checked == true)
					{
						TextBox2.Text = gCharEncrypt.UnEncryptEx(tmpStr, "CHAR_ENCRYPTION_KEY_PLACEHOLDER");
					}
					else if (chkBitFlip.Checked == true)
					{
						Interaction.Beep();
						return;
					}
					else
					{
						TextBox2.Text = gText.UnencryptText(tmpStr);
					}
				}
				else
				{
					if (chkChar.Checked == true)
					{
						TextBox2.Text = gCharEncrypt.EncryptEx(tmpStr, "CHAR_ENCRYPTION_KEY_PLACEHOLDER", false);
					}
					else if (chkBitFlip.Checked == true)
					{
						Interaction.Beep();
						return;
					}
					else
					{
						TextBox2.Text = gText.EncryptText(tmpStr);
					}
				}

				// An empty result is not copied, and the input is not selected.
				if (TextBox2.Text.Length > 0)
				{
					My.MyProject.Computer.Clipboard.SetText(TextBox2.Text);
					TextBox1.SelectAll();
				}
			}
			catch (Exception ex)
			{
				Exception exceptionObj = ex;
				gLogs.WriteToLog(ref exceptionObj, true, "");
			}
		}

		private void btnOK_Click(Object sender, EventArgs e)
		{
			try
			{
				Close();
			}
			catch (Exception)
			{
			}
		}
	}
}
