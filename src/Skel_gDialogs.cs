// TEMPORARY skeleton: delete this file when the real gDialogs is written.
namespace BaseCode6 { internal static class gDialogs{} }
