// TEMPORARY skeleton: delete this file when the real gForms is written.
namespace BaseCode6 { internal static class gForms{} }
