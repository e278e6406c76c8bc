// TEMPORARY skeleton: delete this file when the real ctrlNav is written.
namespace BaseCode6 { internal class ctrlNav : System.Windows.Forms.UserControl {} }
