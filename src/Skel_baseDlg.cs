// TEMPORARY skeleton: delete this file when the real baseDlg is written.
namespace BaseCode6 { internal class baseDlg : System.Windows.Forms.Form {} }
