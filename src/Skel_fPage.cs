// TEMPORARY skeleton: delete this file when the real fPage is written.
namespace BaseCode6 { internal class fPage : System.Windows.Forms.Form {} }
