// TEMPORARY skeleton: delete this file when the real fEdit is written.
namespace BaseCode6 { internal class fEdit : System.Windows.Forms.Form {} }
