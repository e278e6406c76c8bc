// TEMPORARY skeleton: delete this file when the real ctrlSheet is written.
namespace BaseCode6 { internal class ctrlSheet : System.Windows.Forms.UserControl {} }
